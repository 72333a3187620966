/*
 * Animates a target about its parent pivot: an idle sway runs from Start, and each hit plays
 * particles, a decaying swing-and-squash of the pivot and a decaying wiggle of the object itself.
 * The coroutines coordinate only through fields: the swing clears isSwaying while it runs, the
 * wiggle holds isWiggling, and the sway waits until isSwaying is set and both counters are zero.
 */
using UnityEngine;
using System.Collections;

public class PinataScript : AbstractTargetScript {
	#region Member Variables
	public CustomParticleEmitter hitEmitter;
	public CustomParticleEmitter[] breakEmitters;
	public float maxAngle = 20.0f;
	public float swayTime = 8.0f;
	public float swayRange;
	public float swingRange;
	public int maxWiggles = 40;
	public int maxRotations = 6; //must be an even number
	private int wiggleIteration;
	private int currentRotation;
	private bool isWiggling;
	private bool isSwaying = true;
	#endregion

	void Start()
	{
		StartCoroutine(SwayCoroutine());
	}

	/// <summary>
	/// A repeat hit resets the counter of a running swing or wiggle, which restarts that motion at
	/// full amplitude instead of starting a second coroutine.
	/// </summary>
	public override bool OnHit (Vector3 hitPoint)
	{
		bool isGroundHit = base.OnHit(hitPoint);
		if (!isGroundHit) hitEmitter.Emit();
		else foreach (CustomParticleEmitter emitter in breakEmitters) emitter.Emit();
		
		if (!isWiggling) StartCoroutine(WiggleCoroutine());
		else wiggleIteration = 0; //interrupt the wiggling and start from the beginning
		
		if (isSwaying) StartCoroutine(RotateCoroutine());
		else currentRotation = 0; //interrupt the Rotation and start from the beginning
		
		return isGroundHit;
	}

	#region Helper Methods
	private IEnumerator RotateCoroutine() {
		int directionMod = 1;
		float t = 0.0f;
		float wiggleTime = 0.5f;
		float flexibleScale = 0.1f;
		float minScale = 0.9f;
		float scaleVal = minScale; //used for the flexible pinata
		Transform pivot = transform.parent;
		Vector3 tempScale = pivot.localScale;
		
		isSwaying = false;
		
		while (currentRotation < maxRotations)
		{
			directionMod *= -1; //switch direction
			currentRotation++;
			t = 0.0f;
			while (t < 1.0f)
			{
				// Swing amplitude drops linearly to zero: with maxRotations 6 and swingRange 30,
				// swing 1 peaks at 25 degrees and swing 6 at 0.
				float targetZ = (float)(maxRotations - currentRotation) / maxRotations * swingRange;
				
				//Flexible Pinata Stuff
				float scaleMod; //scales the pinata when it's flexing
				if (directionMod == 1)
				scaleMod = (Mathf.Cos (Mathf.PI * t) + 1) / 2f;
				else
				scaleMod = (Mathf.Cos (Mathf.PI * (t + 1)) + 1) / 2f;
				float flexMod = flexibleScale * ((float)currentRotation / maxRotations);
				// Scale moves between 0.9 plus flexMod and 1.0, rising on -1 swings and falling on
				// +1 swings; the band narrows each swing, so the last one holds 1.0 on all three
				// axes.
				scaleVal = minScale + flexMod + (flexibleScale - flexMod) * scaleMod;
				tempScale.x = scaleVal;
				tempScale.y = scaleVal;
				tempScale.z = scaleVal;
				
				pivot.rotation = Quaternion.Euler(0, 0, targetZ * directionMod * Mathf.Sin (Mathf.PI * t));
				pivot.localScale = tempScale;
				t += Time.deltaTime / wiggleTime;
				yield return null;
			}
		}
		
		isSwaying = true;
		currentRotation = 0;
	}

	private IEnumerator SwayCoroutine() {
		int directionMod = 1;
		float wiggleTime = swayTime;
		float t = 0.0f;
		Transform pivot = transform.parent;
		
		while(this) //not until the object is actually destroyed!
		{
			// Starts a sway only when no hit motion is running; with currentRotation at zero the
			// amplitude is exactly swayRange.
			if (isSwaying && currentRotation == 0 && wiggleIteration == 0)
			{
				directionMod *= -1; //switch direction
				t = 0.0f;
				while (t < 1.0f && isSwaying)
				{
					float targetZ = (float)(maxRotations - currentRotation) / maxRotations * swayRange;
					
					pivot.rotation = Quaternion.Euler(0, 0, targetZ * directionMod * Mathf.Sin (Mathf.PI * t));
					t += Time.deltaTime / wiggleTime;
					yield return null;
				}
				
			}
			yield return null;
		}
	}
	
	private IEnumerator WiggleCoroutine() {
		int directionMod = 1;
		float t = 0.0f;
		float wiggleTime = 0.15f;
		Transform pivot = transform;
		isWiggling = true;
		
		while (wiggleIteration < maxWiggles)
		{
			Quaternion startRot = pivot.rotation;
			
			directionMod *= -1; //switch direction
			wiggleIteration++;
			t = 0.0f;
			while (t < 1.0f)
			{
				// Each step slerps from the current rotation toward a linearly shrinking angle:
				// maxWiggles 40 and maxAngle 20 give 19.5 degrees on step 1 and 0 on step 40.
				float targetZ = (float)(maxWiggles - wiggleIteration) / maxWiggles * maxAngle;
				
				pivot.rotation = Quaternion.Slerp(startRot, Quaternion.Euler(0, 0, targetZ * directionMod), t);
				t += Time.deltaTime / wiggleTime;
				yield return null;
			}
		}
		
		wiggleIteration = 0;
		isWiggling = false;
	}
	#endregion

}
