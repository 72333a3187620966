using UnityEngine;
using System.Collections;

public class StoryCrossFadeScript : MonoBehaviour
{
	public GameObject[] storyImages;
	public GameObject[] enableTargets;
	public GameObject[] disableTargets;
	//Currently assumes 1 wait time per story image
	public int[] waitTimes;
	private int currentImage = 0;
	private float currentWaitTime = 3;

	void Start ()
	{
		currentWaitTime = waitTimes[currentImage];
		StartCoroutine(CrossFadeCoroutine());
		GameObject.FindGameObjectWithTag("LevelSelectBookmark").GetComponent<LevelSelectBookmarkScript>().HasSeenStory = true;
	}

	void Update()
	{
		//Tap to skip story mode
		if (Input.touches.Length > 0 && Input.GetTouch(0).phase == TouchPhase.Began
			|| Input.GetMouseButtonDown(0))
		{
			StopAllCoroutines();
			StartCoroutine(StartLevelSelectCoroutine());
		}
	}

	//Cycle through the story images, and deal with the GUI accordingly
	IEnumerator CrossFadeCoroutine ()
	{
		float duration = 2;

		yield return new WaitForSeconds(currentWaitTime);

		while (currentImage < storyImages.Length - 1)
		{
			float prevAlpha = 1f;
			float t = 0f;
			UIWidget[] prevWidgets = storyImages[currentImage].GetComponentsInChildren<UIWidget>();
			while (currentWaitTime > 0)
			{
				while (t < 1f)
				{
					prevAlpha = Mathf.Lerp(1f, 0f, t);
					foreach (UIWidget w in prevWidgets)
					{
						//Only way to adjust alpha of unity color is to replace the whole thing
						Color c = w.color;
						c.a = prevAlpha;
						w.color = c; 
					}

					t += Time.deltaTime / duration;
					yield return null;
				}

				currentWaitTime -= Time.deltaTime;
				yield return null;
			}

			currentImage++;
			currentWaitTime = waitTimes[currentImage];
		}

		//Final image has appeared: show the next scene
		StartCoroutine(StartLevelSelectCoroutine());
	}

	IEnumerator StartLevelSelectCoroutine()
	{
		//No more taps to skip while the switch is under way
		enabled = false;
		ScreenFadeScript fader = GameObject.FindGameObjectWithTag("FadeScreen").GetComponent<ScreenFadeScript>();
		yield return StartCoroutine(fader.FadeOut());
		StartCoroutine(fader.FadeIn());
		foreach (GameObject obj in enableTargets)
		{
			obj.SetActiveRecursively(true);
		}
		
		foreach (GameObject obj in disableTargets)
		{
			obj.SetActiveRecursively(false);
		}
		//A tap skips again should the story be shown once more
		enabled = true;
	}
}
