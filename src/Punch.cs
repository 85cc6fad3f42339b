/*
 * Holds one flag that SetPunch raises, ResetPunch clears and GetPunch reports; the other methods
 * are empty.
 */
using UnityEngine;

[System.Serializable]
public class Punch : MonoBehaviour
{
	private bool isPunch;
	public virtual void  SetPunch()
	{
		isPunch = true;
	}
	public virtual void  ResetPunch()
	{
		isPunch = false;
	}
	public virtual bool  GetPunch()
	{
		return isPunch;
	}
	public virtual void  Start (){}
	public virtual void  Update (){}
	public virtual void  Main (){}
}
