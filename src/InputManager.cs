using UnityEngine;

public class InputManager : MonoBehaviour {

	public GUIManager guiManager;
	
	//Layer masks tell the raycast what layers it can hit with it's rays
	public LayerMask mask = -1;
	
	//use this for developing on PC as opposed to when on device
	public bool useTouch;
	
	//Variables that will store information about what was touched
	private RaycastHit2D hit;
	private Vector3 inputPos;
	private Vector3 tempPos;
	private Transform button;
	
	void Update () {
		if(useTouch){
			GetTouches();
		}else{
			GetClicks();
		}
	}
	
	//Debug routine
	void GetClicks(){
	// Used to store where the raycast hits in the game world 
		inputPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		// The z is set to zero so the 2D raycast starts on the sprites' plane.
		inputPos.z=0;
		
		// A zero direction with a short distance acts as a point test at the cursor's position.
		hit = Physics2D.Raycast(inputPos, new Vector2(0.0f, 0.0f), .1f, mask);
		if (Input.GetMouseButtonDown (0))
		{
			
			if(hit.collider!=null) {
					if(!GUIManager.disableTouch)
						ButtonPressed(hit.transform);
			}
		}
		else if(Input.GetMouseButton(0))
		{
			//if the cursor/finger has moved off of the button release it
			if(hit.collider==null && button){
				ButtonReleased();
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			//if the button is still not null release it
			if(button){
				ButtonReleased();
			}
		}
	}
	
	void GetTouches()
	{
		//Loop through all touches and check each touch's position and phase
		foreach(Touch touch in Input.touches){
			
			inputPos = Camera.main.ScreenToWorldPoint(touch.position);
			inputPos.z=0;
			
			if(touch.phase==TouchPhase.Began && touch.phase!=TouchPhase.Canceled)
			{
				hit = Physics2D.Raycast(inputPos, new Vector2(0.0f, 0.0f), .1f, mask);
				if(hit.collider!=null) {
					if(!GUIManager.disableTouch && !button)
						ButtonPressed(hit.transform);
				}
			}
			else if(touch.phase==TouchPhase.Moved)
			{
				//if the cursor/finger has moved off of the button release it
				hit = Physics2D.Raycast(inputPos, new Vector2(0.0f, 0.0f), .1f, mask);
				if(hit.collider==null && button)
					ButtonReleased();
				
			}
			else if(touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled)
			{
				//if the button is still not null release it
				if(button)
					ButtonReleased();
			}
		}
	}

	/// <summary>
	/// Only objects tagged Button respond. They grow by 0.015 while pressed, and ButtonReleased
	/// shrinks them by the same amount, so a press must always be followed by exactly one release.
	/// </summary>
	void ButtonPressed(Transform b){
		if(b.tag != "Button")
			return;
			
		button = b.transform;
		tempPos = button.localScale;
		
		tempPos.x += .015f;
		tempPos.y += .015f;
		button.localScale = tempPos;

	}
	
	/// <summary>
	/// The action fires on release, not on press, so a finger dragged off the button still triggers
	/// it.
	/// </summary>
	void ButtonReleased(){
		tempPos = button.localScale;
		tempPos.x -= .015f;
		tempPos.y -= .015f;
		button.localScale = tempPos;
		
		//Call button action
		guiManager.ButtonPressed(button.gameObject.name);
		
		button = null;
	}
}
