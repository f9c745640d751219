/*
 * Writes a rank number into a text label and copies it to a matching shadow label, then makes the
 * panel visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingInfo : MonoBehaviour {

	public Text rankT;
	public Text shadowT;

	public void ShowRank(int rank) {

		if (Application.systemLanguage == SystemLanguage.French) {
			rankT.text = "Classement # " + rank.ToString ();
		} 
		else {
			rankT.text = "Rank # " + rank.ToString ();
		}
		shadowT.text = rankT.text;

		gameObject.SetActive(true);
	}

}
