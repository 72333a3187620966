/*
 * Stretches an attached GUITexture to fill the screen, centred on its position.
 */
using UnityEngine;

public class ResizeBackgroundScript : MonoBehaviour {

	void Start ()
	{
		if (guiTexture)
		{
			Rect pixelInset = new Rect(-Screen.width / 2, -Screen.height / 2,
										Screen.width, Screen.height);
			guiTexture.pixelInset = pixelInset;
		}
	}
}
