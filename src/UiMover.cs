/*
 * Shows its object for a given time, then hides it on the first Update after that time.
 */
using UnityEngine;

public class UiMover : MonoBehaviour {
	
	private float outAt = Mathf.Infinity;

	void Update () {
		if (gameObject.activeSelf && outAt < Time.time) {
			outAt = Mathf.Infinity;
			gameObject.SetActive (false);
		}
	}

	public void ShowFor (float time) {
		gameObject.SetActive (true);
		outAt = Time.time + time;
	}

	
}
