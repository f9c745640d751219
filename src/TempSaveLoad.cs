using UnityEngine;

/// <summary>
/// This component has no behaviour.
/// </summary>
public class TempSaveLoad : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
