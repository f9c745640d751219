/*
 * At start, shows as many star sprites as Game.control.stars and disables the rest.
 */
using UnityEngine;

public class UiStars : MonoBehaviour {

	public SpriteRenderer[] stars;

	void Start () {

		switch (Game.control.stars) {
		case 0:
			for (int i = 0; i < stars.Length; i++) {
				stars [i].enabled = false;
			}
			break;
		case 1:
			for (int i = 1; i < stars.Length; i++) {
				stars [i].enabled = false;
			}
			break;
		case 2:
			for (int i = 2; i < stars.Length; i++) {
				stars [i].enabled = false;
			}
			break;
		case 3:
			for (int i = 3; i < stars.Length; i++) {
				stars [i].enabled = false;
			}
			break;
		case 4:
			// With four stars only index 4 is hidden, so stars needs at least five entries; a
			// count of five or more leaves all of them shown.
			stars [4].enabled = false;
			break;
		default:
			break;
		}

	}
	
}
