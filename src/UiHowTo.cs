/*
 * Pages through a how-to panel. Show opens the first page and hides the rest, Next and Back move
 * one page with a 0.25 second tap lockout, and Next past the last page closes the panel.
 */
using UnityEngine;

public class UiHowTo : MonoBehaviour {

	public GameObject[] pages;

	public BoutonSimple backB;
	public BoutonSimple nextB;

	private int index;

	/// <summary>
	/// Infinity blocks taps until Show sets a short delay, and again after the panel closes.
	/// </summary>
	private float limitTap = Mathf.Infinity;
	
	public void Show () {

		gameObject.SetActive (true);

		index = 0;

		// Show needs pages to hold at least one entry.
		pages [index].SetActive (true);
		for (int i = index + 1; i < pages.Length; i++) {
			pages [i].SetActive (false);
		}

		backB.gameObject.SetActive (false);

		limitTap = Time.time + 0.1f;
	}

	public void Next () {
		if (limitTap < Time.time) {
			
			index++;
			if (!backB.gameObject.activeSelf) {
				backB.gameObject.SetActive (true);
			} 

			if (index >= pages.Length) {
				limitTap = Mathf.Infinity;
				gameObject.SetActive (false);
			} 
			else {
				limitTap = Time.time + 0.25f;
				pages [index - 1].SetActive (false);
				pages [index].SetActive (true);
			}

		}
	}

	public void Back() {
		if (limitTap < Time.time && index > 0) {
			
			index--;

			if (index == 0) {
				backB.gameObject.SetActive (false);
			} 

			limitTap = Time.time + 0.25f;
			pages [index+1].SetActive (false);
			pages [index].SetActive (true);
		
		}	
	}

}
