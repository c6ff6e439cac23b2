using UnityEngine;

public class WheelAlignment_Script : MonoBehaviour {

	public WheelCollider wheelColl;

	private float rotationValue;

	void Update(){
		//Used for rotating wheels, this works with how much wheel is turned, direction, angular velocity etc etc
		transform.rotation = wheelColl.transform.rotation * Quaternion.Euler (rotationValue, wheelColl.steerAngle, 0);
		// rpm × 6 gives degrees per second, because 360/60 = 6.
		rotationValue += wheelColl.rpm * 6 * Time.deltaTime;
	}

}
