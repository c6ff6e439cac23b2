using UnityEngine;

public class AdBuddizExample : MonoBehaviour {
	void Start(){
    	// Start runs after Awake, so showAd is called before init.
    	AdBuddizBinding.init();
	}	
	void Awake () {
    	AdBuddizBinding.showAd();
	}
}
