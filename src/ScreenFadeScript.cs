using UnityEngine;
using System.Collections;

//Fades the full-screen white widget on this object in and out. The fades run as this object's
//coroutines, so they go on when the object that asked for them is switched off
public class ScreenFadeScript : MonoBehaviour
{
	public float fadeTime = 0.5f;

	//To white
	public IEnumerator FadeOut()
	{
		yield return StartCoroutine(FadeCoroutine(0f, 1f));
	}

	//Back to clear
	public IEnumerator FadeIn()
	{
		yield return StartCoroutine(FadeCoroutine(1f, 0f));
	}

	IEnumerator FadeCoroutine(float from, float to)
	{
		UIWidget widget = GetComponent<UIWidget>();
		float t = 0f;

		while (t < 1f)
		{
			t += Time.deltaTime / fadeTime;

			Color c = widget.color;
			c.a = Mathf.Lerp(from, to, t);
			widget.color = c;
			yield return null;
		}
	}
}
