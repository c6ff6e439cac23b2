/*
 * Lifts the object by speed units per second along its local y axis on each OpenGate call.
 */
using UnityEngine;

public class Gate : MonoBehaviour {
	public float maxUp;
	public float speed=1;
	 
	// Update is called once per frame

	void Update(){
	}
	
	void OpenGate (float maxUp,bool stop) {
		transform.Translate(0,speed*Time.deltaTime,0);
		if(stop==false)
		{
			if(transform.position.y>=maxUp)
			{
				stop=true;
			}
		}
	}
}
