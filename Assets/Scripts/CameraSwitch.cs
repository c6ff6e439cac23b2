/*
 * Cycles the chase view through four cameras on a key press or a touch on the GUI camcorder
 * element. Inside a named trigger zone, a K press hands the view to an animated cinema camera.
 */
using UnityEngine;

public class CameraSwitch : MonoBehaviour {
	
	private GUI_Elements guiScript;
	
	public Camera camera1;
	public Camera camera2;
	public Camera camera3;
	public Camera camera4;
	
	public Camera cinemaViewCam;
	
	public Font font;
	
	private int camNumber;
	private bool inCinemaTrigger;
	
	// Use this for initialization
	void Start () {
		guiScript=GetComponent<GUI_Elements>();
		camNumber=1;
		
	}
	
	// Update is called once per frame
	void Update () {
	
		foreach(Touch touch in Input.touches){
			if(touch.phase==TouchPhase.Began&&guiScript.camCorder.HitTest(touch.position))
			{
				// Wraps back after the fourth camera: 4 becomes 5, which resets to 1.
				camNumber++;
				if(camNumber==5)
				{
					camNumber=1;
				}
			
			}
		}
		
		if(Input.GetKeyDown(KeyCode.C))
		{
			camNumber++;
			if(camNumber==5)
			{
				camNumber=1;
			}
			
		}
		
		// Runs every frame, so exactly one of the four cameras is enabled for the current
		// camNumber.
		switch(camNumber){
		
			case 1:
				camera1.enabled=true;
				camera2.enabled=false;
				camera3.enabled=false;
				camera4.enabled=false;
			break;
			
			case 2:
				camera1.enabled=false;
				camera2.enabled=true;
				camera3.enabled=false;
				camera4.enabled=false;
			break;
			
			
			case 3:
				camera1.enabled=false;
				camera2.enabled=false;
				camera3.enabled=true;
				camera4.enabled=false;
			break;
			
			
			case 4:
				camera1.enabled=false;
				camera2.enabled=false;
				camera3.enabled=false;
				camera4.enabled=true;
			break;
			
			
		}
		
		// Read here, as key-down holds for one frame and a frame may have no physics step.
		if(inCinemaTrigger&&Input.GetKeyDown(KeyCode.K))
		{	
			
			camera1.enabled=false;
			camera2.enabled=false;
			camera3.enabled=false;
			camera4.enabled=false;
			
			cinemaViewCam.enabled=true;
		
			cinemaViewCam.animation.Play("cinemaView");
		
			
		}
		
		
	}
	
	/// <summary>
	/// The flag stays true for as long as the car overlaps the zone. The animation is set to play a
	/// single pass before K can trigger it.
	/// </summary>
	void OnTriggerStay(Collider hit) {
	
	
	if(hit.gameObject.name=="CinemaViewTrigger")
	{
		
		
		inCinemaTrigger=true;

		cinemaViewCam.animation.wrapMode= WrapMode.Once;
		
	}
		
	}
	
	/// <summary>
	/// Clears the flag so K does nothing outside the zone.
	/// </summary>
	void OnTriggerExit(Collider hit) {
		if(hit.gameObject.name=="CinemaViewTrigger") inCinemaTrigger=false;
	}
	
	
}
