using UnityEngine;

public class Enemy : MonoBehaviour {
  private GameObject rampCollider;
  public float speed = 400;

	void Start () {

	}

	void Update () {
    //Moving the enemy
		transform.Translate(0,0, -speed*Time.deltaTime);
	}
  //Called when enemy hits an object
public void OnCollisionEnter(Collision hit){
    //See if the enemy hits the car
    if (hit.transform.tag == "Car") {

      //apply the force
      rigidbody.AddForce(Vector3.up*6);
      rigidbody.AddForce(Vector3.right*5);
      //Rotate the object
      transform.Rotate (0, 0, 20);
      //Remove constraint to allow player to bounce and roll
      rigidbody.constraints = RigidbodyConstraints.None;
      //Add gravity after the constraint is removed, added here becuase unity wont allow the method to be edited from the inspector for whatever reason
      rigidbody.useGravity = true;
      //Destory after 2 seconds
      Destroy (this.gameObject, 2);
    }
	//See if the enemy hits the end of the map and destory
	if (hit.transform.tag == "EnemyFinish") {
      // Removes enemies that reach the end of the track.
      Destroy (this.gameObject);
    }
  }
}
