/*
 * Fades an image between its scene color and a transparent version of it, and tells Game.control
 * when a fade in or out has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiFader : MonoBehaviour {

	public Image image;

	private Color normalColor;
	private Color targetColor;

	public float speed = 8f;

	private bool fadingIn;
	private bool fadingOut;

	void Awake () {
		// The image is enabled here so fades are visible even if it was disabled in the scene.
		if (!image.enabled) { image.enabled = true;}
		normalColor = image.color;
		targetColor = normalColor;
	}
	
	public void FadeIn () {
		targetColor = normalColor;
		fadingOut = false;
		fadingIn = true;
	}

	public void FadeOut () {
		targetColor = MyTools.Invisible (normalColor);
		fadingOut = true;
		fadingIn = false;
	}

	void Update () {
		if (image.color != targetColor) {
			image.color = MyTools.Step(image.color, targetColor, Time.unscaledDeltaTime * speed);
		}
		else if (fadingIn) {
			fadingIn = false;
			Game.control.EndFadeIn ();
		}
		else if (fadingOut) {
			fadingOut = false;
			Game.control.EndFadeOut ();
		}

	}

}
