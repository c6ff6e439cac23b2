using UnityEngine;

public class WheelPosition : MonoBehaviour {

  public WheelCollider wheelCol;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	 
    RaycastHit hit;
    Vector3 wheelPos;

    //Used to update the wheel collider after the wheel is touching the ground

    //defining where the ray is pointing
    if (Physics.Raycast(wheelCol.transform.position, -wheelCol.transform.up, out hit, wheelCol.radius + wheelCol.suspensionDistance)) {
      //getting the position of the wheel after it has ben affected by gravity
      wheelPos = hit.point + wheelCol.transform.up * wheelCol.radius;
    } else {
      //moving the wheelcollider
      wheelPos = wheelCol.transform.position - wheelCol.transform.up * wheelCol.suspensionDistance;
    }
    //updating the position of the collider
    transform.position = wheelPos;
  }
}
