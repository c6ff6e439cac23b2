/*
 * Turns on gravity for the assigned object's rigidbody when a collider tagged Car enters this
 * trigger.
 */
using UnityEngine;

[System.Serializable]
public class CarGravityActivator : MonoBehaviour {

	public GameObject yourObject;
	
	public void OnTriggerEnter (Collider Other)
	{
		if (Other.gameObject.tag=="Car")
			yourObject.rigidbody.useGravity = true;
	}
}
