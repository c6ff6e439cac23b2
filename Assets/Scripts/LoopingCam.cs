/*
 * Makes loop-track pieces semi-transparent while the car's front-left wheel rides on them. It
 * restores full opacity once that wheel touches any other surface.
 */
using UnityEngine;

public class LoopingCam : MonoBehaviour {
	
	private WheelHit hit;
	private PlayerCar_Script carScript;
	
	public GameObject[] looping;
	
	private WheelCollider wheelColl;
	
	
	// Use this for initialization
	void Start () {
		carScript=GameObject.FindGameObjectWithTag("Car").GetComponent<PlayerCar_Script>();
		looping=GameObject.FindGameObjectsWithTag("Looping");
		wheelColl=carScript.frontLeftWheel;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// While the wheel is airborne nothing changes, so the last opacity stays in place.
		if(wheelColl.GetGroundHit(out hit))
		{
			
			if(hit.collider.tag=="Looping")
			{
			// Keeps the colour and sets alpha to 0.5, but only on the touched piece.
			hit.collider.renderer.material.color = new Color(hit.collider.renderer.material.color.r,hit.collider.renderer.material.color.g,hit.collider.renderer.material.color.b,0.5f);
			}
			if(hit.collider.tag!="Looping")
			{
				
				// Restores alpha to 1 on every loop piece found at Start.
				foreach (GameObject loop in looping) {
				 	loop.renderer.material.color = new Color(loop.renderer.material.color.r,loop.renderer.material.color.g,loop.renderer.material.color.b,1f);
				}
			}
		}

	}
}
