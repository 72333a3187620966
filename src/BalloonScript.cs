/*
 * Makes a breakable target sway in three loops started together: up-down, side-to-side and a tilt
 * about z. Each loop runs legs that last its sway time. After the first leg, each loop alternates
 * between the starting pose minus and plus its distance or angle. Both positional loops write
 * transform.position, so each first copies the other's axis from the live position.
 */
using UnityEngine;
using System.Collections;

public class BalloonScript : BasicBreakableScript
{
	public float verticalSwayDistance;
	public float horizontalSwayDistance;
	public float rotationalSwayAmount;
	public float verticalSwayTime;
	public float horizontalSwayTime;
	public float rotationalSwayTime;

	void Start()
	{
		StartCoroutine(VerticalSwayCoroutine());
		StartCoroutine(HorizontalSwayCoroutine());
		StartCoroutine(RotationalSwayCoroutine());
	}

	IEnumerator VerticalSwayCoroutine()
	{
		float t = 0;
		int directionMod = -1;
		Vector3 startingPos = transform.position;
		Vector3 targetPos1 = transform.position;
		Vector3 targetPos2 = transform.position;
		targetPos2.y += verticalSwayDistance;
		
		// Unity's bool conversion of this turns false once the component is destroyed, which ends
		// the loop.
		while (this) //destroyed 
		{
			while (t < 1)
			{
				// Keeps the horizontal loop's latest x instead of overwriting it.
				targetPos1.x = transform.position.x;
				targetPos2.x = transform.position.x;
				// Moves a growing share of the remaining gap each frame, up to 1/50 at the end of
				// the leg.
				targetPos1 = Vector3.Lerp(targetPos1, targetPos2, t / 50f);
				transform.position = targetPos1;
				t += Time.deltaTime / verticalSwayTime;
				yield return null;
			}
			
			targetPos1 = targetPos2;
			// The second leg aims at start.y minus the distance, and the flipped sign makes the
			// next leg aim at plus.
			targetPos2.y = startingPos.y + directionMod * verticalSwayDistance;
			directionMod *= -1;
			t = 0;
		}
	}
	
	IEnumerator HorizontalSwayCoroutine()
	{
		float t = 0;
		int directionMod = -1;
		Vector3 startingPos = transform.position;
		Vector3 targetPos1 = transform.position;
		Vector3 targetPos2 = transform.position;
		targetPos2.x += horizontalSwayDistance;

		while (this) //destroyed 
		{
			while (t < 1)
			{
				targetPos1.y = transform.position.y;
				targetPos2.y = transform.position.y;
				targetPos1 = Vector3.Lerp(targetPos1, targetPos2, t / 50f);
				transform.position = targetPos1;
				t += Time.deltaTime / horizontalSwayTime;
				yield return null;
			}
			
			targetPos1 = targetPos2;
			targetPos2.x = startingPos.x + directionMod * horizontalSwayDistance;
			directionMod *= -1;
			t = 0;
		}
	}
	
	IEnumerator RotationalSwayCoroutine()
	{
		float t = 0;
		int directionMod = -1;
		Quaternion startingRot = transform.rotation;
		Quaternion targetRot1 = transform.rotation;
		Quaternion targetRot2 = transform.rotation;
		targetRot2.eulerAngles = new Vector3(targetRot2.eulerAngles.x, targetRot2.eulerAngles.y, targetRot2.eulerAngles.z + rotationalSwayAmount);

		while (this) //destroyed 
		{
			
			while (t < 1)
			{
				// Unlike the positional loops, this Slerp reaches the target angle exactly as t
				// reaches 1.
				transform.rotation = Quaternion.Slerp(targetRot1, targetRot2, t);
				t += Time.deltaTime / rotationalSwayTime;
				yield return null;
			}
			
			targetRot1 = targetRot2;
			targetRot2.eulerAngles = new Vector3(targetRot2.eulerAngles.x, targetRot2.eulerAngles.y, startingRot.eulerAngles.z + directionMod * rotationalSwayAmount);
			directionMod *= -1;
			t = 0;
		}
	}
}
