/*
 * Plays a particle burst and a squash-and-stretch bounce of the parent's Y scale on each hit,
 * handing the base result back.
 */
using UnityEngine;
using System.Collections;

public class ZombieScript : AbstractTargetScript
{
	bool wasJustHit;
	bool isAnimating;
	
	public override bool OnHit (Vector3 hitPoint)
	{
		if (!isAnimating) //don't recursively call this
		{
			isAnimating = true;
			StartCoroutine(HitRecoilCoroutine());
		}
		else wasJustHit = true;
		
		GetComponentInChildren<CustomParticleEmitter>().Emit();
		return base.OnHit (hitPoint);
	}
	
	private IEnumerator HitRecoilCoroutine()
	{
		Transform trans = transform.parent;
		Vector3 startingScale = trans.localScale;
		Vector3 targetScale = trans.localScale;
		Vector3 currentScale = trans.localScale;
		// Each entry multiplies the resting Y: with rest 1 the lerps run to 1.2, 0.84, 1.12, 0.92
		// and 1.04, 0.2 seconds each, and the final 1 is reached by the reset after the loop, not
		// by a lerp.
		float[] scaleAmounts = { 1.2f, 0.84f, 1.12f, 0.92f, 1.04f, 1 };
		float t = 0.0f;
		float bounceTime = 0.2f;
		int scaleIndex = 0;
		
		targetScale.y *= scaleAmounts[scaleIndex];
		while (scaleIndex < scaleAmounts.Length - 1)
		{
			while (t < 1.0f)
			{
				trans.localScale = Vector3.Lerp(startingScale, targetScale, t);
				t += Time.deltaTime / bounceTime;
				
				//if the object is hit while this coroutine is running, start over
				//with the same targetScale
				if (wasJustHit)
				{
					wasJustHit = false;
					scaleIndex = 0;
					t = 0.0f;
					// currentScale never changes after it is captured, so a rehit snaps back to
					// the resting scale before bouncing again.
					targetScale = currentScale;
					startingScale = currentScale;
					targetScale.y *= scaleAmounts[scaleIndex];
				}
				
				yield return null;
			}
			
			t = 0.0f;
			startingScale = targetScale;
			scaleIndex++;
			targetScale.y = currentScale.y * scaleAmounts[scaleIndex];
			
		}
		
		trans.localScale = currentScale;
		isAnimating = false;
	}
}
