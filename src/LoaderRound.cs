/*
 * Spins the object by angleIncrement degrees on each physics step and pulses its uniform scale
 * between the starting size and 0.5 below it.
 */
using UnityEngine;

public class LoaderRound : MonoBehaviour {

	public float angleIncrement = 1f;

	private float currentAngle;
	private float currentScale;
	private float targetScale;
	private float baseScale;

	private void Start () {
		baseScale = transform.localScale.x;
		targetScale = baseScale - 0.5f;
		currentScale = baseScale;
	}
	
	private void FixedUpdate () {
		currentAngle += angleIncrement;
		// The angle is reset to 0 only once it reaches -360 or below.
		if ( currentAngle <= -360 ) { currentAngle = 0; }
		transform.localRotation = Quaternion.Euler( 0, 0, currentAngle );
		
		// The scale moves toward targetScale through MyTools.Step in 0.01 increments. Once the two
		// compare equal, the target flips to the other end, so the scale keeps shrinking and
		// growing.
		if ( currentScale != targetScale ){
			currentScale = MyTools.Step( currentScale, targetScale, 0.01f );
		}else if ( targetScale == baseScale - 0.5f ){
			targetScale = baseScale;
		}else if ( targetScale == baseScale ){
			targetScale = baseScale - 0.5f;
		}
		transform.localScale = new Vector3( currentScale, currentScale, 1 );
	}
}
