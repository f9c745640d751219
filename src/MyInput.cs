/*
 * Wraps the left mouse button's press and release; each is true only in the frame it happens.
 */
using UnityEngine;

public class MyInput : MonoBehaviour {
	
	// ========================================
	// :::::::::::::::::   PUBLIC   ::::::::::::
	// ========================================

	public bool clickDown { get{ return Input.GetMouseButtonDown(0); } }
	public bool clickUp { get{ return Input.GetMouseButtonUp(0); } }
}
