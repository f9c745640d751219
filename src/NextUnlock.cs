/*
 * Shows either the next unlock, read from Game.control.NextUnlock, or a given unlock to aim for,
 * using French sprites when the system language is French. Each display pops the object to 1.5
 * times its scale, Update eases it back, and ShowToUnlock schedules a return to the next-unlock
 * view 5 seconds later through resetAt.
 */
using UnityEngine;

public class NextUnlock : MonoBehaviour {

	public SpriteRenderer title;
	public SpriteRenderer message;

	public Sprite titleNext;
	public Sprite titleTo;
	public Sprite first;
	public Sprite second;
	public Sprite third;
	public Sprite fourth;
	public Sprite fifth;

	public Sprite titleNextFR;
	public Sprite titleToFR;
	public Sprite firstFR;
	public Sprite secondFR;
	public Sprite thirdFR;
	public Sprite fourthFR;
	public Sprite fifthFR;

	private float resetAt = Mathf.Infinity;

	private Vector3 targetScale = Vector3.one;

	void Start ()
	{
		// Read before ShowNextUnlock enlarges the object, so the scale set in the scene stays the
		// rest target.
		targetScale = transform.localScale;
		ShowNextUnlock();
	}

	void Update ()
	{
		if(transform.localScale != targetScale){
			// Each frame closes 4*deltaTime of the remaining gap, about 6.7% at 60 fps.
			transform.localScale = MyTools.StepCurve(transform.localScale, targetScale, Time.deltaTime*4);
		}

		// resetAt stays infinite until ShowToUnlock sets it and becomes infinite again after
		// firing, so each revert runs once.
		if(resetAt < Time.time){
			ShowNextUnlock();
			resetAt = Mathf.Infinity;
		}
	}

	private void ShowNextUnlock()
	{
		int index = Game.control.NextUnlock();
		transform.localScale = Vector3.one*1.5f;

		if(Application.systemLanguage == SystemLanguage.French){
			title.sprite = titleNextFR;
			switch(index){
				case 0 : 
					message.sprite = firstFR;
					break;
				case 1 : 
					message.sprite = secondFR;
					break;
				case 2 : 
					message.sprite = thirdFR;
					break;
				case 3 : 
					message.sprite = fourthFR;
					break;
				case 4 : 
					message.sprite = fifthFR;
					break;
				default: 
					// An index outside 0..4 hides the whole object.
					gameObject.SetActive(false);
					break;
			}
		}else{
			title.sprite = titleNext;
			switch(index){
			case 0 : 
				message.sprite = first;
				break;
			case 1 : 
				message.sprite = second;
				break;
			case 2 : 
				message.sprite = third;
				break;
			case 3 : 
				message.sprite = fourth;
				break;
			case 4 : 
				message.sprite = fifth;
				break;
			default: 
				gameObject.SetActive(false);
				break;
		}
		}
	}

	public void ShowToUnlock(int index)
	{
		transform.localScale = Vector3.one*1.5f;

		if(Application.systemLanguage == SystemLanguage.French){
			title.sprite = titleToFR;
			// This map uses 0, 2, 3, 4 and 5. Index 1 and any other value keep the current message
			// sprite but still change the title and restart the timer.
			switch(index){
				case 0 : 
					message.sprite = firstFR;
					break;
				case 2 : 
					message.sprite = secondFR;
					break;
				case 3 : 
					message.sprite = thirdFR;
					break;
				case 4 : 
					message.sprite = fourthFR;
					break;
				case 5 : 
					message.sprite = fifthFR;
					break;
				default: 
					break;
			}
		}
		else{
			title.sprite = titleTo;
			switch(index){
				case 0 : 
					message.sprite = first;
					break;
				case 2 : 
					message.sprite = second;
					break;
				case 3 : 
					message.sprite = third;
					break;
				case 4 : 
					message.sprite = fourth;
					break;
				case 5 : 
					message.sprite = fifth;
					break;
				default: 
					break;
			}
		}
		resetAt = Time.time + 5;
	}
}
