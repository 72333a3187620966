/*
 * Target that bursts particles on every hit, scaling them up for the breaking hit and briefly
 * shrinking on the others.
 */
using UnityEngine;
using System.Collections;

public class NinjaCutoutScript : AbstractTargetScript
{
	bool isRecoiling;

	public override bool OnHit(Vector3 hitPoint)
	{
		CustomParticleEmitter emitter = GetComponentInChildren<CustomParticleEmitter>();

		if (hitsToBreak == 1)
		{
			//Increase the number of paper scraps for breaking
			emitter.numberOfParticles = 12;
			emitter.randomVelocityMin *= 2;
			emitter.randomVelocityMax *= 2;
		}

		//Slight recoil when hit
		else if (!isRecoiling)
		{
			StartCoroutine(HitRecoilCoroutine());
		}

		emitter.Emit();

		return base.OnHit(hitPoint);
	}

	IEnumerator HitRecoilCoroutine()
	{
		// The flag stops a second recoil from capturing the shrunken scale as its starting scale.
		isRecoiling = true;
		Vector3 startingScale = transform.localScale;
		transform.localScale = startingScale * 0.9f;
		yield return new WaitForSeconds(0.1f);
		transform.localScale = startingScale;
		isRecoiling = false;
	}
}
