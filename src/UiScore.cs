/*
 * Animates a score label. score sets a target that the displayed number counts up to, instantScore
 * jumps straight to it, and ping makes the label pulse between full and 0.75 scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiScore : MonoBehaviour {

	public Text scoreT;

	private int theScore;
	private int currentScore;

	public int speed = 1;

	private bool pingScale;
	private bool grow = true;
	private Vector3 targetScale = Vector3.one * 0.75f;

	private Color scoreTargetColor;

	void Awake () {
		scoreTargetColor = scoreT.color;
	}

	public bool ping {
		set {
			pingScale = value;
			if (pingScale) {
				targetScale = Vector3.one;
				grow = true;
			}
			else {
				targetScale = Vector3.one * 0.75f;
				scoreT.transform.localScale = Vector3.one * 0.75f;
			}
		}
	}

	public int score {
		set {
			theScore = value;
			// Setting a score flashes the label white at full scale, and Update eases it back to
			// the stored color and target scale.
			scoreT.transform.localScale = Vector3.one;
			scoreT.color = Color.white;
		}
	}

	public int instantScore {
		set {
			theScore = value;
			currentScore = value;
			scoreT.text = currentScore.ToString ();
		}
	}
	
	void Update () {

		if (scoreT.transform.localScale != targetScale) {
			scoreT.transform.localScale = MyTools.StepCurve (scoreT.transform.localScale, targetScale, Time.deltaTime * 4f);
		}

		if (scoreT.color != scoreTargetColor) {
			scoreT.color = MyTools.Step (scoreT.color, scoreTargetColor, Time.deltaTime * 4f);
		}

		if (currentScore < theScore) {
			// The step is a tenth of the gap, clamped to 1..100: a gap of 250 moves 25 this frame,
			// a gap of 5 moves 1, and a gap of 5000 moves 100.
			currentScore = MyTools.Step (currentScore, theScore, Mathf.Clamp((theScore-currentScore)/10,1,100));

			scoreT.text = currentScore.ToString ();
		}

		// Each time the pulse reaches its target the target flips, so the label keeps pulsing
		// until ping is set false.
		if (pingScale && scoreT.transform.localScale == targetScale) {
			grow = !grow;
			if (grow){
				targetScale = Vector3.one;
			}
			else {
				targetScale = Vector3.one * 0.75f;
			}
		}
	}

	public void Reset () {
		theScore = 0;
		currentScore = 0;
		scoreT.text = currentScore.ToString ();
		ping = false;
	}

}
