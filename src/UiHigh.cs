/*
 * Switches a label image and its shadow between a best-score sprite and a goal sprite, using the
 * French pair when the system language is French.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiHigh : MonoBehaviour {

	public Image textI;
	public Image shadowI;

	private bool highMode = true;

	public Sprite bestSp;
	public Sprite goalSp;
	public Sprite recordSp;
	public Sprite objectifSp;

	public bool high {
		set {
			// The language is checked on each assignment, so a change shows the next time high is
			// set.
			bool french = Application.systemLanguage == SystemLanguage.French;
			highMode = value;
			if (highMode) {
				if (french) {
					textI.sprite = recordSp;
					shadowI.sprite = recordSp;
				}
				else {
					textI.sprite = bestSp;
					shadowI.sprite = bestSp;
				}
				
			}
			else {
				if (french) {
					textI.sprite = objectifSp;
					shadowI.sprite = objectifSp;
				}
				else {
					textI.sprite = goalSp;
					shadowI.sprite = goalSp;
				}
				
			}
		}
	}

}
