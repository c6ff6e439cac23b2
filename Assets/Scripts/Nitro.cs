/*
 * Per-pickup settings that CollisionScript reads when the car enters a Nitro-tagged trigger.
 */
using UnityEngine;

public class Nitro : MonoBehaviour {
	
	public AudioClip nitroSound;
	public AudioClip nitroFireSound;
	public float nitroActiveTime;
	public float nitroSpeed;
	
}
