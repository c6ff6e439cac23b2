using UnityEngine;

public class AnimationSpeedHandler : MonoBehaviour {
	public GameObject animatedObject;
	public string animationName;
	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Starts the animation only when the object named "Duplex" enters the trigger, and applies the
	/// speed right after starting it.
	/// </summary>
	private void OnTriggerEnter(Collider hit){
		if(hit.gameObject.name == "Duplex"){
			animatedObject.animation.Play(animationName);
			animatedObject.animation[animationName].speed = speed;
		}
	}
}
