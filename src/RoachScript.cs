/*
 * Plays the first child particle emitter found on each hit, then returns the base result.
 */
using UnityEngine;

public class RoachScript : AbstractTargetScript
{
	public override bool OnHit (Vector3 hitPoint)
	{
		GetComponentInChildren<CustomParticleEmitter>().Emit();
		return base.OnHit (hitPoint);
	}
}
