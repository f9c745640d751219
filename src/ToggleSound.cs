/*
 * Acts as a sound on/off button. It reads the mute state from Game.control.soundControl at start
 * and shows addImg while muted. A click flips mute, and a clarinet note plays when sound comes
 * back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleSound : MonoBehaviour {

	private bool isHovered;
	public Collider coll;
	private bool isToggled;
	private float limitUse;

	public Image addImg;

	private Vector3 targetScale = Vector3.one;
	
	/// <summary>
	/// Only changes the stored state, not addImg or the mute flag.
	/// </summary>
	public bool toggled {
		set {isToggled = value;}
	}

	void Start () {

		isToggled = Game.control.soundControl.mute;

		addImg.enabled = isToggled;

	}
	
	void Update () {

		if (transform.localScale != targetScale) {
			// The fixed 0.25 step is applied per frame, so the easing speed depends on the frame
			// rate.
			transform.localScale = MyTools.StepCurve (transform.localScale, targetScale, 0.25f);
		}

		if (MyTools.DetectMouseRestricted (coll)) {
			if (!isHovered) {
				isHovered = true;
				targetScale = Vector3.one * 1.1f;
			}
			if (limitUse < Time.time && Game.control.input.clickDown) {
				if (isToggled) {
					Game.control.soundControl.mute = false;
					addImg.enabled = false;
					Game.control.soundControl.PlayClariNote ();
				}
				else {
					Game.control.soundControl.mute = true;
					addImg.enabled = true;
				}
				isToggled = !isToggled;
				// A 0.1 second lockout keeps one press from toggling again on the following
				// frames.
				LimitUse (0.1f);
				targetScale = Vector3.one;
				transform.localScale = Vector3.one;
			}
		}
		else if (isHovered) {
			isHovered = false;
			targetScale = Vector3.one;
		}

		// about Windows Phone
		if (Input.touchSupported && isHovered && Input.touchCount == 0){
			isHovered = false;
			targetScale = Vector3.one;
		}

	}

	void LimitUse(float time) {
		limitUse = Time.time + time;
	}
}
