/*
 * Emits from a child particle emitter on every hit and returns the base hit result.
 */
using UnityEngine;

public class StuffedPigScript : AbstractTargetScript
{
	public override bool OnHit (Vector3 hitPoint)
	{
		GetComponentInChildren<CustomParticleEmitter>().Emit();
		return base.OnHit (hitPoint);
	}
}
