/*
 * Wraps a parameterless Action as a Boo ICallable; Call ignores its arguments, runs the action and
 * returns null.
 */
using System;

[Serializable]
public class VoidAction : Boo.Lang.ICallable
{
    private Action action;

    public VoidAction(Action action)
    {
        this.action = action;
    }

    public virtual object Call(object[] args)
    {
        action();
        return null;
    }
}
