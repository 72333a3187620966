/*
 * A selectable helper on the pick screen. A click or touch whose ray hits this object stores the
 * choice as the "Helper" preference. It also plays the celebrate range and sound, and disables
 * every helper's collider. After a delay and a screen fade, it swaps which object groups are
 * active.
 */
using System.Collections;
using UnityEngine;

public class SelectHelperScript : AnimatedSprite
{
	public bool isMale;
	public GameObject[] enableTargets;
	public GameObject[] disableTargets;
	public Camera cam;
	private bool canSelect = true;

	public override void Update ()
	{
		base.Update();

		if(canSelect)
		{
			if (Input.touchCount > 0 || Input.GetMouseButtonDown (0)) {
				Ray ray;
				if (Input.touchCount > 0) {
					ray = cam.ScreenPointToRay (Input.touches [0].position);
				} else {
					ray = cam.ScreenPointToRay (Input.mousePosition);
				}
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
					if(hit.collider.gameObject == gameObject)
					{
						// Clearing canSelect and every tagged helper's collider ensures only one
						// pick is ever stored.
						canSelect = false;
						GameObject[] helpers = GameObject.FindGameObjectsWithTag("Helper");
						foreach
						(GameObject helper in helpers)
						{
							helper.collider.enabled = false;
						}
						numberOfFrames = numberOfFrames - startingFrame + 56;
						startingFrame = 56;
						CurrentFrame = 56;
						// 0 means male and 1 means female, matching what HelperObstacleScript
						// reads at wake.
						PlayerPrefs.SetInt("Helper", isMale ? 0 : 1);
						audio.Play();
						StartCoroutine(FadeOutCoroutine());
					}
				}
			}
		}
	}

	IEnumerator FadeOutCoroutine()
	{
		yield return new WaitForSeconds(1.5f);
		ScreenFadeScript fader = GameObject.FindGameObjectWithTag("FadeScreen").GetComponent<ScreenFadeScript>();
		// Waits for the fade-out to finish, then starts the fade-in without waiting. The object
		// swap happens while the screen is dark.
		yield return StartCoroutine(fader.FadeOut());
		StartCoroutine(fader.FadeIn());
		foreach(GameObject obj in enableTargets)
		{
			obj.SetActiveRecursively(true);
		}
		foreach(GameObject obj in disableTargets)
		{
			obj.SetActiveRecursively(false);
		}
	}
}
