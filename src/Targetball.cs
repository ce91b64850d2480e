/*
 * Holds a ball GameObject, a pocket GameObject, two distances and a dot value, exposed through
 * get/set pairs. Nothing is computed or checked here. Each getter returns whatever its setter last
 * stored, or null or 0 before any set.
 */
using System;
using UnityEngine;



[Serializable]
public class Targetball : MonoBehaviour
{
	
	private GameObject targetBall;
	
	private GameObject targetPocket;
	
	private float distFromPocket;
	
	private float distFromWhiteBall;
	
	/// <summary>
	/// Stored as given, since this class computes no product itself, so its range depends on the
	/// caller.
	/// </summary>
	private float dot;
	
	public Targetball()
	{
	}
	
	public virtual void setTargetBall(GameObject ball)
	{
		targetBall = ball;
	}
	
	public virtual GameObject getTargetBall()
	{
		return targetBall;
	}
	
	public virtual void setTargetPocket(GameObject pocket)
	{
		targetPocket = pocket;
	}
	
	public virtual GameObject getTargetPocket()
	{
		return targetPocket;
	}
	
	public virtual void setDistFromPocket(float distance)
	{
		distFromPocket = distance;
	}
	
	public virtual float getDistFromPocket()
	{
		return distFromPocket;
	}
	
	public virtual void setDistFromWhiteBall(float distance)
	{
		distFromWhiteBall = distance;
	}
	
	public virtual float getDistFromWhiteBall()
	{
		return distFromWhiteBall;
	}
	
	public virtual void setDot(float dot)
	{
		this.dot = dot;
	}
	
	public virtual float getDot()
	{
		return dot;
	}
	
	/// <summary>
	/// Empty body, so calling it has no effect.
	/// </summary>
	public virtual void Main()
	{
	}
}
