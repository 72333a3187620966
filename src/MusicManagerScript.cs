/*
 * Polls each frame which menu panel is active and switches the music to match. It only moves
 * forward, from main menu to story to selection, and the polling ends once the selection clip
 * starts.
 */
using UnityEngine;
using System.Collections;

public class MusicManagerScript : MonoBehaviour 
{
	public AudioClip mainMenuClip;
	public AudioClip storyModeClip;
	public AudioClip selectionClip;
	public GameObject mainMenuPanel;
	public GameObject storyModePanel;
	public GameObject characterSelectPanel;

	private int currentClip;

	void Start()
	{
		audio.clip = mainMenuClip;
		StartCoroutine(CheckPanelsCoroutine());
	}

	IEnumerator CheckPanelsCoroutine()
	{
		while (currentClip < 2)
		{
			switch(currentClip)
			{
				//Right now, on main menu
				case 0:
					if (mainMenuPanel.active && !audio.isPlaying)
					{
						audio.Play();
					}
					if (storyModePanel.active)
					{
						audio.clip = storyModeClip;
						currentClip = 1;
						audio.Play();
					}
					
					// Checked after the story panel, so if both panels are active in the same
					// frame, the selection clip wins.
					if (characterSelectPanel.active)
					{
						audio.clip = selectionClip;
						currentClip = 2;
						audio.Play();
					}
					break;
					
				//Right now, in story mode
				case 1:
					if (characterSelectPanel.active)
					{
						audio.clip = selectionClip;
						currentClip = 2;
						audio.Play();
					}
					break;
			}
			
			yield return null;
		}
	}
}
