/*
 * Drives the in-game helper or mentor sprite. At wake it chooses materials and sounds from the
 * stored "Helper" choice and drops the unused ones. Hit and celebrate events move the
 * AnimatedSprite frame range to fixed blocks of the sheet and play the matching clip. They also
 * forward to the object on the helper's head. A coroutine then waits for the non-looping run to
 * finish and restores an idle range. The waitingOnAnimation flag keeps these restores from
 * stacking.
 */
using System.Collections;
using UnityEngine;

public class HelperObstacleScript : AnimatedSprite
{
	public bool isMentor = false;
	public Material mentorMaterial;
	public Material maleHelperMaterial;
	public Material femaleHelperMaterial;
	public GameObject objectOnHead;
	public AudioClip maleHitSound;
	public AudioClip maleCelebrateSound;
	public AudioClip femaleHitSound;
	public AudioClip femaleCelebrateSound;
	public AudioClip mentorHitSound;
	public AudioClip mentorCelebrateSound;
	private bool waitingOnAnimation = false;
	private bool isMale;

	void Awake()
	{
		if(!isMentor)
		{
			// A missing key reads as 0, so the male helper is the default.
			isMale = PlayerPrefs.GetInt("Helper", 0) == 0;
			if(isMale)
			{
				renderer.material = maleHelperMaterial;
				femaleHelperMaterial = null;
				femaleHitSound = null;
				femaleCelebrateSound = null;
			}
			else
			{
				renderer.material = femaleHelperMaterial;
				maleHelperMaterial = null;
				maleHitSound = null;
				maleCelebrateSound = null;
			}
			mentorMaterial = null;
			mentorHitSound = null;
			mentorCelebrateSound = null;
		}
		else
		{
			renderer.material = mentorMaterial;
			maleHelperMaterial = null;
			femaleHelperMaterial = null;
			maleHitSound = null;
			maleCelebrateSound = null;
			femaleHitSound = null;
			femaleCelebrateSound = null;
		}
	}

	public void OnHit ()
	{
		int idleStartingFrame = startingFrame;
		// Moves the range to start at 40 while keeping its length. An idle range 24..40 becomes
		// 40..56.
		numberOfFrames = numberOfFrames - startingFrame + 40;
		startingFrame = 40;
		CurrentFrame = 40;
		if(!waitingOnAnimation)
		{
			waitingOnAnimation = true;
			// Only the first pending hit schedules a restore. Later hits just restart the flinch
			// range.
			StartCoroutine(ResetToIdleAfterAnimation(idleStartingFrame, 0f));
		}
		if(objectOnHead)
		{
			objectOnHead.GetComponent<BasicBreakableScript>().OnHelperHit();
		}
		if(isMentor)
			audio.clip = mentorHitSound;
		else
			audio.clip = isMale ? maleHitSound : femaleHitSound;
		audio.Play();
	}

	public void OnCelebrate()
	{
		if(isMentor)
			audio.clip = mentorCelebrateSound;
		else
			audio.clip = isMale ? maleCelebrateSound : femaleCelebrateSound;
		audio.Play();
		numberOfFrames = numberOfFrames - startingFrame + 56;
		startingFrame = 56;
		CurrentFrame = 56;
		if(objectOnHead)
		{
			objectOnHead.GetComponent<BasicBreakableScript>().BreakWithoutHit();
		}
	}

	public void OnHitHeadItem()
	{
		int idleStartingFrame = 24;
		// Cancels any pending restore so that this one, back to frame 24 after a second, is the
		// only one.
		StopAllCoroutines();
		numberOfFrames = numberOfFrames - startingFrame + 56;
		startingFrame = 56;
		CurrentFrame = 56;
		waitingOnAnimation = true;
		StartCoroutine(ResetToIdleAfterAnimation(idleStartingFrame, 1f));
		if(isMentor)
			audio.clip = mentorCelebrateSound;
		else
			audio.clip = isMale ? maleCelebrateSound : femaleCelebrateSound;
		audio.Play();
	}

	IEnumerator ResetToIdleAfterAnimation(int idleStartingFrame, float delay)
	{
		// Turning looping off makes AnimatedSprite stop on the range's last frame. This loop then
		// waits for that stop.
		yield return new WaitForSeconds(delay);
		looping = false;
		while(isAnimating)
		{
			yield return null;
		}

		// Uses the same length-preserving shift as the event handlers, then loops the restored
		// range.
		numberOfFrames = numberOfFrames - startingFrame + idleStartingFrame;
		startingFrame = idleStartingFrame;
		CurrentFrame = idleStartingFrame;
		looping = true;
		isAnimating = true;
		waitingOnAnimation = false;
	}
}
