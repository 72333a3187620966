/*
 * Button handler that moves between GUI screens, either through a full-screen fade or an alpha
 * cross-fade of widgets, and sets the pause state. The pause and resume buttons are recognised by
 * their GameObject names. Pause stops weapon throwing and sets the time scale to 0, resume undoes
 * both, and any other button resets the time scale to 1.
 */
using UnityEngine;
using System.Collections;

public class SwitchGUIOnClick : MonoBehaviour
{
	public GameObject[] disableTargets;
	public GameObject[] enableTargets;
	//Fade the current screen to white?
	//False -> cross-fades from 1 set of GUI widgets to another
	public bool fadesToWhite;
	public float crossFadeTime;
	
	private bool isPauseButton;
	private bool isResumeButton;
	
	void Start ()
	{
		isPauseButton = this.gameObject.name == "PauseButton";
		isResumeButton = this.gameObject.name == "Resume Button";
	}
	
	void OnClick()
	{
		//Fade pub GUI out, fade gameplay GUI in
		if (fadesToWhite)
		{
			StartCoroutine(WaitForFade());
		}
		
		//Cross-fade GUI
		else
		{
			StartCoroutine(CrossFadeGUICoroutine());
		}
		
		//Set the game to paused/running
		if (isPauseButton)
		{
			GameObject.FindGameObjectWithTag("WeaponThrower").GetComponent<WeaponThrowerScript>().CanThrow = false;
			Time.timeScale = 0f;
		}
		
		else if (isResumeButton)
		{
			GameObject.FindGameObjectWithTag("WeaponThrower").GetComponent<WeaponThrowerScript>().CanThrow = true;
			Time.timeScale = 1f;
		}
		
		else
		{
			Time.timeScale = 1f;
		}
	}
	
	IEnumerator WaitForFade()
	{
		ScreenFadeScript fader = GameObject.FindGameObjectWithTag("FadeScreen").GetComponent<ScreenFadeScript>();
		yield return StartCoroutine(fader.FadeOut());
		// The swap runs in the same frame the fade-in starts, right after the fade-out ends.
		StartCoroutine(fader.FadeIn());
		foreach (GameObject obj in enableTargets)
		{
			obj.SetActiveRecursively(true);
		}
		
		foreach (GameObject obj in disableTargets)
		{
			obj.SetActiveRecursively(false);
		}
	}
	
	IEnumerator CrossFadeGUICoroutine()
	{
		float duration = crossFadeTime;
		float prevAlpha = 1f;
		float nextAlpha = 0f;
		float t = 0f;
		
		foreach (GameObject obj in enableTargets)
		{
			// Activated first so the new widgets exist to fade in; their alpha starts at 0 on the
			// first pass.
			obj.SetActiveRecursively(true);
		}
		
		while (t < 1f)
		{
			nextAlpha = Mathf.Lerp(0f, 1f, t);
			prevAlpha = Mathf.Lerp(1f, 0f, t);
			
			foreach (GameObject obj in disableTargets)
			{
				foreach (UIWidget w in obj.GetComponentsInChildren<UIWidget>())
				{
					Color c = w.color;
					c.a = prevAlpha;
					w.color = c; 
				}
			}
			
			foreach (GameObject obj in enableTargets)
			{
				foreach (UIWidget w in obj.GetComponentsInChildren<UIWidget>())
				{
					Color c = w.color;
					c.a = nextAlpha;
					w.color = c; 
				}
			}
			
			// fixedDeltaTime is not scaled by timeScale, so the fade still runs after pausing.
			// With 0.02 and a 0.5 s duration, it takes 25 frames.
			t += Time.fixedDeltaTime / duration;
			yield return null;
		}
		
		foreach (GameObject obj in disableTargets)
		{
			obj.SetActiveRecursively(false);
		}
	}
}
