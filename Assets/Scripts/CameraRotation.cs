using UnityEngine;

/// <summary>
/// Orbits the camera around the car's starting position on the level selection screen.
/// </summary>
public class CameraRotation : MonoBehaviour {
	private Vector3 target;
	public float speed = 10;

	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Car").transform.position;
		transform.LookAt (target);
	
	}
	
	// Update is called once per frame
	void Update () {
		// Rotation is about world up at speed degrees per second; the target is fixed at Start, so
		// a moving car is not followed.
		transform.RotateAround (target, new Vector3(0,1,0), speed * Time.deltaTime); // This is for the rotation when we choose our levels.
	}
}
