/*
 * Target using only the base class's hit, scoring and break handling.
 */
using UnityEngine;

public class HoopScript : AbstractTargetScript
{
	public override bool OnHit(Vector3 hitPoint)
	{
		return base.OnHit (hitPoint);
	}
}
