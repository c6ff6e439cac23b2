using UnityEngine;

public class AdBuddizExample : MonoBehaviour {
	void Start(){
    	// Start runs after Awake, so init precedes showAd.
    	AdBuddizBinding.showAd();
	}	
	void Awake () {
    	AdBuddizBinding.init();
	}
}
