using UnityEngine;

/// <summary>
/// Follow camera: sits behind the car's horizontal velocity, widens view with speed, and shakes
/// during a boost.
/// </summary>
public class Car_Camera : MonoBehaviour {
	
	private CarLoad carLoadScript;
	private PlayerCar_Script carScript;
	private CollisionScript collisionScript;

	//Camera will follow target
	public GameObject target;

	//	Adjustable height
	public float height = 1.0f;

	//This will smooth the camera's movement towards its destination
	public float positionDamping = 3f;

	//This will smooth the camera's movement towards the target's velocity
	public float velocityDamping = 3f;

	//This will smooth the camera's rotation during rolls and other 360s
	public float damping = 2.0f;

	//How close is the camera to the car when driving slower
	public float currentDistance = 10.0f;

	//How much the camera will drift up and down based on the vehicle's height off the ground
	public float y= 1.0f;

	//Distance from the camera to the ground below
	public float distanceToGround;

	//Used in vector calculations for the camera position
	private Vector3 prevVelocity = Vector3.zero;
	private Vector3 currentVelocity = Vector3.zero;
	private Vector3 newTargetPosition;
	private Vector3 newPosition;
	private Vector3 targetDirection;

	public float distance;

	//Raycast hit
	private RaycastHit hit= new RaycastHit ();
	
	
	// Use this for initialization
	void Start () {

		//Target object in Hierarchy
		target=GameObject.FindGameObjectWithTag ("Car");
		collisionScript=target.GetComponent<CollisionScript>();
		carScript=target.GetComponent<PlayerCar_Script>();

	}
	
	//Better to add camera to late update since target might move as well and present jarring effect
	void LateUpdate() {
		
			//Update Velocity Based on Rigidbody
			currentVelocity = Vector3.Lerp(prevVelocity, target.rigidbody.velocity, velocityDamping * Time.deltaTime);
			// Dropping Y keeps the camera from tilting behind jumps and drops.
			currentVelocity.y=0;
			
		
			prevVelocity = currentVelocity;

			//Adjust Field of View based on new velocity
			float p = Mathf.Clamp01 (target.rigidbody.velocity.magnitude / 70.0f);

			//Periodically adjust the cameras current distance, field of view, y position based on current velocity.
			camera.fieldOfView = Mathf.Lerp (55f, 72f, p);
			currentDistance = Mathf.Lerp (10f, 7f, p);
			
			//Calculate the new camera position behind the target
			currentVelocity = currentVelocity.normalized;
			newTargetPosition = target.transform.position + Vector3.up * height;
			newPosition = newTargetPosition - currentVelocity * currentDistance;
			
			transform.position = new Vector3 (newPosition.x, newPosition.y+y,newPosition.z);
			
		// Shake is applied after positioning so it offsets this frame only; next frame recomputes
		// from scratch.
		if(collisionScript.nitro==true) {
			CameraShake();
		}
			//Look at the Target
			transform.LookAt (target.transform.localPosition);
		
		//Update the Camera's `y` position
		CollisionDetectionDown ();


	}
	
	/// <summary>
	/// Eases y toward 4 when ground is under 0.5 units below, faster above speed 50, and toward 1
	/// beyond 2.5; between them y holds.
	/// </summary>
	private void CollisionDetectionDown()
	{
		//Shoot Ray down from the camera to detect distance to ground
		if(Physics.Raycast(transform.position,-transform.up,out hit))
		{
			distanceToGround = hit.distance;//Check how close ground is with ray
			
			//Surface is close
			if(distanceToGround<0.5f)
			{
				//Raise camera higher up the Y-axis
				// With 2 per second the approach is exponential, so y never jumps even on
				// large frame times.
				y = Mathf.Lerp(y, 4, 2 * Time.deltaTime);
				
				if(carScript.currentSpeed>50f)
				{

					y=Mathf.Lerp(y, 4, 10*Time.deltaTime);
				}
			}

			//Surface is farther
			if (distanceToGround > 2.5f)
			{
				//Lower camera y-axis position
				y = Mathf.Lerp(y, 1, 2 * Time.deltaTime);
			}
			

		
		}
	}
	public float shakeAmount=0.7f;
	
	public void CameraShake()
	{
		// Random offset up to shakeAmount units in any direction.
		transform.localPosition=transform.localPosition+Random.insideUnitSphere*shakeAmount;
		
	}
	
}
