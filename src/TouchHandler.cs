/*
 * Wraps an Action<Vector2> as a Boo ICallable: Call casts its first argument to Vector2, passes it
 * on and returns null.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchHandler : Boo.Lang.ICallable
{
    private Action<Vector2> handler;

    public TouchHandler(Action<Vector2> handler)
    {
        this.handler = handler;
    }

    public virtual object Call(object[] args)
    {
        handler((Vector2)args[0]);
        return null;
    }
}
