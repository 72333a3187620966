/*
 * Squashes the target to 90% scale for 0.1 seconds on a hit; isRecoiling ignores further hits
 * meanwhile, so the squashed scale is never captured as the one to restore.
 */
using UnityEngine;
using System.Collections;

public class StrawTargetScript : AbstractTargetScript {
	bool isRecoiling;

	public override bool OnHit (Vector3 hitPoint)
	{
		if (!isRecoiling) StartCoroutine(HitRecoilCoroutine());
		return base.OnHit (hitPoint);
	}
	
	private IEnumerator HitRecoilCoroutine()
	{
		isRecoiling = true;
		Vector3 startingScale = transform.localScale;
		transform.localScale = startingScale * 0.9f; //squish the target while it jiggles
		yield return new WaitForSeconds(0.1f);
		transform.localScale = startingScale;
		isRecoiling = false;
	}
}
