using UnityEngine;
using System.Collections;

//Fades the full-screen white widget on this object in and out
public class ScreenFadeScript : MonoBehaviour
{
	public float fadeTime = 0.5f;

	//To white
	public IEnumerator FadeOut()
	{
		return FadeCoroutine(0f, 1f);
	}

	//Back to clear
	public IEnumerator FadeIn()
	{
		return FadeCoroutine(1f, 0f);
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
