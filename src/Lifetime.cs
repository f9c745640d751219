/*
 * Destroys its GameObject once lifetime seconds have passed since Start.
 */
using UnityEngine;

public class Lifetime : MonoBehaviour {

	public float lifetime = 1f;
	/// <summary>
	/// Infinity keeps Update from destroying anything before Start sets the real time; it is
	/// restored after Destroy so the call is made only once.
	/// </summary>
	private float destroyAt = Mathf.Infinity;

	private void Start () {
		destroyAt = Time.time + lifetime;
	}
	
	private void Update (){
		if ( destroyAt < Time.time ){
			destroyAt = Mathf.Infinity;
			Destroy( gameObject );
		}
	}
}
