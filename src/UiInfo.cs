/*
 * Holds a reference to the text label of an info display.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiInfo : MonoBehaviour {

	public Text textT;
	
}
