/*
 * Plays one-shot sound effects by instantiating prefabs at the origin, and every method returns
 * early while muted. Merge and note sounds pick a random prefab from their own array. The other
 * sounds use fixed slots of special: game over 0, nope 1, win 2, multiply 3, void 4, star 5 and
 * wall 6, so special needs at least seven entries.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	
	public GameObject[] merges;
	public GameObject[] xyloNotes;
	public GameObject[] clariNotes;
	public GameObject[] fluteNotes;

	public GameObject[] special;

	/// <summary>
	/// Muting only blocks new sounds; prefabs already instantiated keep playing.
	/// </summary>
	private bool isMute; 

	public bool mute {
		get {return isMute;}
		set {isMute = value;}
	}
	
	public void PlayMerge() {
		if (isMute){
			return;
		}
		// The integer form of Random.Range excludes its upper bound, so any index from 0 to
		// Length-1 can be picked; an empty array makes the index out of range.
		int random = Random.Range(0,merges.Length);
		Instantiate(merges[random], Vector3.zero, Quaternion.identity);
	}

	public void PlayXyloNote() {
		if (isMute){
			return;
		}
		int random = Random.Range(0,xyloNotes.Length);
		Instantiate(xyloNotes[random], Vector3.zero, Quaternion.identity);
	}

	public void PlayClariNote() {
		if (isMute){
			return;
		}
		int random = Random.Range(0,clariNotes.Length);
		Instantiate(clariNotes[random], Vector3.zero, Quaternion.identity);
	}

	public void PlayFluteNote() {
		if (isMute){
			return;
		}
		int random = Random.Range(0,fluteNotes.Length);
		Instantiate(fluteNotes[random], Vector3.zero, Quaternion.identity);
	}

	public void PlayGameOver() {
		if (isMute){
			return;
		}
		Instantiate(special[0], Vector3.zero, Quaternion.identity);
	}

	public void PlayNope() {
		if (isMute){
			return;
		}
		Instantiate(special[1], Vector3.zero, Quaternion.identity);
	}

	public void PlayWin() {
		if (isMute){
			return;
		}
		Instantiate(special[2], Vector3.zero, Quaternion.identity);
	}
	
	public void PlayMultiply() {
		if (isMute){
			return;
		}
		Instantiate(special[3], Vector3.zero, Quaternion.identity);
	}

	public void PlayVoid() {
		if (isMute){
			return;
		}
		Instantiate(special[4], Vector3.zero, Quaternion.identity);
	}

	public void PlayStar() {
		if (isMute){
			return;
		}
		Instantiate(special[5], Vector3.zero, Quaternion.identity);
	}

	public void PlayWall() {
		if (isMute){
			return;
		}
		Instantiate(special[6], Vector3.zero, Quaternion.identity);
	}
	
}
