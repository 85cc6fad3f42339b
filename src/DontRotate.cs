/*
 * Each LateUpdate, after other objects have moved, this object is snapped onto the target's
 * position, 0.1 units lower on z, and its rotation is left unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class DontRotate : MonoBehaviour
{
    public Transform target;
    private Quaternion q;

    public virtual void Awake()
    {
        q = Quaternion.identity;
    }

    public virtual void LateUpdate()
    {
        Vector3 position = transform.position;
        position.x = target.position.x;
        position.y = target.position.y;
        position.z = target.position.z - 0.1f;
        transform.position = position;
    }

    public virtual void Main()
    {
    }
}
