/*
 * Target pushed around by hits. Each hit adds a force that a roll coroutine decays over about ten
 * seconds. A target it bumps into with one hit left takes a hit, and anything else reflects its
 * sideways motion.
 */
using UnityEngine;
using System.Collections;

public class MannequinScript : AbstractTargetScript
{
	private float t = 0;
	private Vector3 currentForce = Vector3.zero;
	private float rollTime = 10;
	
	public override bool OnHit(Vector3 hitPoint)
	{
		CustomParticleEmitter emitter = GetComponentInChildren<CustomParticleEmitter>();
		emitter.transform.position = hitPoint;
		emitter.Emit();

		// A hit left of centre gives a positive ratio: with scale 2 and a hit 0.5 to the left, the
		// force gains (0.25, 0, 0.75).
		float xRatio = (transform.position.x - hitPoint.x) / transform.localScale.x;

		currentForce += new Vector3(xRatio, 0f, Mathf.Abs(1f - xRatio));
		
		if (t == 0)
		{
			StartCoroutine(RollCoroutine());
		}
		
		else
		{
			t = 0;
		}

		return base.OnHit (hitPoint);
	}

	IEnumerator RollCoroutine()
	{
		while (t < 1)
		{
			currentForce = Vector3.Lerp(currentForce, Vector3.zero, t);
			transform.Translate(currentForce / 10f);
			t += Time.deltaTime / rollTime;
			yield return null;
		}
		
		t = 0;
	}

	//hitPoint doesn't matter for reflected spear
	void OnTriggerEnter(Collider collider)
	{
		string tag = collider.tag;
		
		Debug.Log("Hit " + tag);

		if (tag == "Target")
		{
			AbstractTargetScript ts = collider.GetComponent<AbstractTargetScript>();
			
			if (ts.hitsToBreak == 1 && ts.OnHit(transform.position))
			{
				Destroy (collider.gameObject);
			}
		}
		
		else
		{
			currentForce.x *= -1;
		}
	}
}
