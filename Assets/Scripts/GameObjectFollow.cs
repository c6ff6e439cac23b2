using UnityEngine;

public class GameObjectFollow : MonoBehaviour {

  public Transform target;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
    //Positions stuff such as the flag to the target object when the game starts
    transform.position = Vector3.Lerp (transform.position, target.position, Time.time);
	}
}
