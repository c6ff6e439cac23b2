using UnityEngine;

public class SparksCollider : MonoBehaviour {

	public ParticleEmitter[] sparks;
	public AudioClip crashSound;
	int sparkIndex;
	bool emit;

	void OnTriggerEnter(Collider hit){
		//If the bumber hits anything other then the Nitro bottles then play crash sounds and enable crash sparks
		if (hit.tag != "Nitro") {
						GetComponent<AudioSource>().PlayOneShot (crashSound, 50);
						// Random.Range with ints excludes the upper bound, so only sparks 0 and 1
						// are ever used; at least two emitters are needed.
						sparkIndex = Random.Range (0, 2);
						sparks [sparkIndex].emit = true;
		}
	}
	void OnTriggerExit(){
		//Used to stop sparks after the player has did hitting
		for(int i=0; i<sparks.Length; i++){
			sparks[i].emit = false;
		}
	}
	/// <summary>
	/// Sparks stop on the frame after contact starts, giving a single short burst.
	/// </summary>
	void OnTriggerStay(){
		//Same as on triggerexit
		for(int i =0; i<sparks.Length; i++){
			sparks[i].emit = false;
		}
	}
}
