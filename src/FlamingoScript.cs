/*
 * Target that wiggles its parent pivot when hit. A hit while idle starts the wiggle, and a hit
 * mid-wiggle resets the counter so the decay restarts.
 */
using UnityEngine;
using System.Collections;

public class FlamingoScript : AbstractTargetScript
{
	private int wiggleIteration;
	private float maxAngle = 20f;
	private int maxWiggles = 20;
	
	public override bool OnHit(Vector3 hitPoint)
	{
		if (wiggleIteration == 0)
		{
			StartCoroutine(WiggleCoroutine());
		}
		
		else
		{
			wiggleIteration = 0;
		}
		
		return base.OnHit(hitPoint);
	}
	
	IEnumerator WiggleCoroutine()
	{
		int directionMod = 1;
		float t = 0f;
		float wiggleTime = 0.15f;
		Transform pivot = transform.parent;
		
		while (wiggleIteration < maxWiggles)
		{
			Quaternion startRot = pivot.rotation;

			directionMod *= -1;
			wiggleIteration++;
			t = 0f;
			while (t < 1f)
			{
				// The amplitude shrinks linearly: wiggle 1 swings to 19 degrees and wiggle 20 to
				// 0, each over 0.15 s.
				float targetZ = ((float)maxWiggles - wiggleIteration) / maxWiggles * maxAngle;
				pivot.rotation = Quaternion.Slerp(startRot, Quaternion.Euler(0f, 0f, targetZ * directionMod), t);
				t += Time.deltaTime / wiggleTime;
				yield return null;
			}
		}

		wiggleIteration = 0;
	}
}
