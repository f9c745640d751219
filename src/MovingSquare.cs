/*
 * Moves a coloured square along a list of world positions by chasing a separately instantiated
 * marker object that hops from point to point. Set or SetWall must be called first: they spawn the
 * marker at path[1], scale the speed and choose which Game.control callback fires at the end.
 * FixedUpdate ramps the speed up, advances the marker when the square gets close, and moves the
 * square toward it. Once the square sits on the final point, it hides, stops its particles,
 * schedules both objects for destruction and reports back.
 */
using UnityEngine;
using System.Collections.Generic;

public class MovingSquare : MonoBehaviour {

	public SpriteRenderer bord;
	public SpriteRenderer fond;
	public SpriteRenderer fig;
	public float speed = 10f;
	private float currentSpeed;

	public GameObject pathMakerPref;
	public GameObject allSprites;
	/// <summary>
	/// Null until Set or SetWall runs, which keeps FixedUpdate idle.
	/// </summary>
	private Transform stickTo;	

	public ParticleSystem ps;

	// For movement
	private int pathStep;
	private List<Vector3> currentPath;

	// Check END appearing on screen at the end of movement
	private bool endMessage;
	private bool wallEndMessage;

	// FIX:
	// Spring made it so on occasion, two pathMakers were
	// created for the same MovingSquare, this causes it
	// to never stop moving and always sends back to
	// Game.MoveEnded() when destroyed
	private bool onceOnly = true;

	public void Set( Sprite figure, Color fondColor, Color bordColor, List<Vector3> path, bool end ){
		fig.sprite = figure;
		fond.color = fondColor;
		bord.color = bordColor;
		var mainmod = ps.main;
		if ( end ){
			mainmod.startColor = MyTools.StepCurve( fondColor, Color.white, 0.25f );
		}else{
			mainmod.startColor = Color.clear;
		}

		GameObject pathMaker = Instantiate( pathMakerPref, path[1], Quaternion.identity ) ;
		stickTo = pathMaker.transform;

		currentPath = path;
		pathStep = 1;

		// The factor is path.Count / 8 clamped to 0.75–1.25: 4 points give 0.5 and clamp to 0.75,
		// 8 points give 1, and 12 points give 1.5 and clamp to 1.25. This multiplies the field
		// itself, so each call scales speed again. Movement starts at a quarter of that speed.
		speed *= Mathf.Clamp( path.Count * 1f / 8f, .75f, 1.25f );
		currentSpeed = speed * .25f;

		endMessage = end;
	}

	public void SetWall( List<Vector3> path ){
		GameObject pathMaker = Instantiate( pathMakerPref, path[1], Quaternion.identity ) ;
		stickTo = pathMaker.transform;

		currentPath = path;
		pathStep = 1;

		// With 18/8 per point, any path long enough to have path[1] gives a factor of at least
		// 4.5, so the clamp always yields 1.25.
		speed *= Mathf.Clamp( path.Count * 18f / 8f, .75f, 1.25f );
		currentSpeed = speed * .25f;

		wallEndMessage = true;
	}
	
	private void FixedUpdate () {
		if ( stickTo != null ){

			if ( currentSpeed != speed ){
				currentSpeed = MyTools.Step( currentSpeed, speed, 0.2f );
			}

			// Within 0.5 units (0.25 squared) the marker jumps to the next point, so the square
			// turns toward it before reaching the current one.
			if ( pathStep < currentPath.Count && Vector3.SqrMagnitude( stickTo.position - transform.position ) < .25f ){
				NextStep();
			}

			if ( stickTo.position != transform.position ){
				transform.position = MyTools.Step( 
					transform.position, 
					stickTo.position, 
					currentSpeed * 0.01f 
				);

			}else if ( pathStep >= currentPath.Count && onceOnly ){
				// Both objects stay alive for one more second after this, and FixedUpdate keeps
				// running during that time.
				onceOnly = false;
				Destroy( stickTo.gameObject, 1f );
				Destroy( gameObject, 1f );
				allSprites.SetActive(false);
				ps.Stop();
				if ( endMessage ){
					Game.control.MoveEnded();
				}else if ( wallEndMessage ){
					Game.control.WallMoveEnded();
				}
			}
		}
		
	}

	/// <summary>
	/// After the last point, pathStep equals Count and the marker stays put, so the square closes
	/// the remaining distance and triggers the end branch. path[0] is never a target. Trace for 3
	/// points: the marker sits at path[1], moves to path[2], then pathStep becomes 3 with no move.
	/// </summary>
	private void NextStep(){
		pathStep++;
		if ( pathStep < currentPath.Count ){
			stickTo.position = currentPath[ pathStep ];
		}
	}

}
