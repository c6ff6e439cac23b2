/*
 * Initializes Chartboost on wake, then requests one interstitial at start.
 */
using UnityEngine;

public class ChartBoostHandler : MonoBehaviour {

    void Awake()
    {
		Chartboost.CBBinding.init();
    }

	// Use this for initialization
	void Start ()
    {
		// Unity calls Awake before Start, so init has already run here.
		Chartboost.CBBinding.showInterstitial(null);
    }

	void Update ()
	{
	}
	
}
