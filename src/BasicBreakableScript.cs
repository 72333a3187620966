/*
 * Breakable target that can ride on a helper's head. A hit bursts its child emitter, notifies the
 * helper and leaves scoring to the base class, while a helper hit makes it jump and spin.
 */
using UnityEngine;
using System.Collections;

public class BasicBreakableScript : AbstractTargetScript
{
	public bool isOnHead;
	public GameObject hitEffectObject;
	
	private bool isFlipping;
	private HelperObstacleScript helper;
	private ParticleSystem hitEffect;
	
	void Awake()
	{
		if (isOnHead)
		{
			helper = GameObject.FindGameObjectWithTag("Helper").GetComponent<HelperObstacleScript>();
			Vector3 pos = transform.position;
			pos.z -= 0.1f;
			pos.y -= transform.localScale.y / 2.5f;
			// Swaps the prefab reference for the spawned instance, placed just in front of the
			// target and below its centre.
			hitEffectObject = (GameObject)Instantiate(hitEffectObject, pos, Quaternion.identity);
			hitEffectObject.transform.parent = transform;
			hitEffect = hitEffectObject.GetComponent<ParticleSystem>();
		}
	}
	
	public override bool OnHit(Vector3 hitPoint)
	{
		//Fire off particles
		GetComponentInChildren<CustomParticleEmitter>().Emit();

		if (helper)
		{
			helper.OnHitHeadItem();
		}
		
		return base.OnHit(hitPoint);
	}
	
	/// <summary>
	/// Breaks with effects and both sounds at the origin, but changes neither score nor hit count.
	/// </summary>
	public void BreakWithoutHit()
	{
		GetComponentInChildren<CustomParticleEmitter>().Emit();
		
		if (breakSound)
		{
			AudioSource.PlayClipAtPoint(breakSound, Vector3.zero);
		}

		if (hitSound)
		{
			AudioSource.PlayClipAtPoint(hitSound, Vector3.zero);
		}

		Destroy(gameObject);
	}
	
	public void OnHelperHit()
	{
		// Calls made mid-flip are ignored, so flips never stack.
		if (!isFlipping)
		{
			isFlipping = true;
			StartCoroutine(FlipCoroutine());
		}
	}
	
	IEnumerator FlipCoroutine()
	{
		//Target height of jump = 2
		float jumpHeight = 2f;
		float time = 1f;
		float rotations = 6f;
		float t = 0f;
		Vector3 startingPos = transform.position;
		Vector3 tempPos = startingPos;
		Quaternion startingRotation = transform.rotation;
		
		while (t < 1f)
		{
			//Vertical arc
			tempPos.y = startingPos.y + Mathf.Sin(Mathf.PI * t) * jumpHeight;
			// The sine arc peaks at jumpHeight halfway through, at t = 0.5, and returns to the
			// start at t = 1.
			transform.position = tempPos;
			
			//Back-flip
			transform.Rotate(Vector3.forward, rotations * 360f * Time.deltaTime / time);
			
			// Over one second the Rotate step adds 2160 degrees, about six turns; the reset below
			// clears the frame-rate leftover.
			t += Time.deltaTime / time;
			yield return null;
		}
		
		//Reset position and rotation
		transform.position = startingPos;
		transform.rotation = startingRotation;

		hitEffect.Emit(1);
		isFlipping = false;
	}
}
