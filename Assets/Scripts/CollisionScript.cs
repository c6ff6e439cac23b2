/*
 * Handles the car's physics events. Collisions give a crash sound and optional vibration, plus
 * coins from tagged objects and an escalating bonus for cubes. Nitro triggers start a timed
 * forward boost that FixedUpdate applies. The finish trigger stores the level's coins and flips in
 * PlayerPrefs, then loads the completion scene. Coin totals live in the PlayerStats.GiveCoin
 * counters.
 */
using UnityEngine;

public class CollisionScript : MonoBehaviour {
	
	
	private FeedbackScript feedbackScript;
	private Timer timerScript;
	private Nitro nitroScript;
	private PlayerCar_Script carScript;
	
	public AudioClip crashSound;
	public float carNitroSpeed;
	
	public bool nitro;
	public GUIText cubeValue;
	
	private int cubeHits;
	private float nitroTime;
	private float nitroSpeed;
	
	private GameObject nitroFires;
	
	// Use this for initialization
	
	void Awake()
	{
		// Resets the stored cube bonus for each new run.
		PlayerPrefs.SetInt("CubeBonus",0);
		
		foreach(Transform child in transform)
		{
			switch(child.name)
			{
			case "NitroFires":
				nitroFires=child.gameObject;
				break;
			}

		}
	}
	
	void Start () 
	{
		feedbackScript=GameObject.FindGameObjectWithTag("GameMaster").GetComponent<FeedbackScript>();
		timerScript=GameObject.FindGameObjectWithTag("GameMaster").GetComponent<Timer>();
		carScript=this.GetComponent<PlayerCar_Script>();
		cubeValue=GameObject.FindGameObjectWithTag("Value").GetComponent(typeof(GUIText)) as GUIText; 
		
	}

	void FixedUpdate()
	{
		// While the boost is active it is pushed forward every physics step and the timer counts
		// down. After the boost ends, the flames are hidden on the next step.
		if(nitro)
		{
			if(nitroTime>0)
			{
				rigidbody.AddForce(transform.TransformDirection(Vector3.forward)*nitroSpeed);
				nitroFires.SetActive(true);
				audio.PlayOneShot(nitroScript.nitroFireSound,2f);
				nitroTime-=Time.fixedDeltaTime;
			}
			else if(nitroTime<=0)
			{
				nitro=false;
			}
		}
		else
		{
			nitroFires.SetActive(false);
		}
	}
	
	void OnCollisionEnter(Collision hit) {
		
		bool play=false;
		// The crash sound plays only when a contact's own collider has the same name as this
		// object.
		for(int i=0; i<hit.contacts.Length; i++)
		{
			if(hit.contacts[i].thisCollider.name == gameObject.name)
			{
				play=true;	
			}
		}
		
		if(play)
		{
			if(PlayerPrefs.GetInt("Vibration")==1)
			{
			Handheld.Vibrate();
			}
			audio.PlayOneShot(crashSound,2f);
		}

		if(hit.gameObject.tag == "Atomcube")
		{
			cubeHits++;
			// The bonus grows with each cube. The third cube gives 75, so three cubes add 25+50+75
			// = 150 coins in total.
			int cubeBonus=cubeHits*25;
			cubeValue.text="Cube Bonus: "+cubeBonus;
			PlayerStats.GiveCoin.lvlCoins+=cubeBonus;
			PlayerPrefs.SetInt("CubeBonus",cubeBonus);
			
			
			foreach(Transform child in hit.gameObject.transform)
			{
				
				switch(child.name)
				{
				case "Fire":
					child.GetComponent<ParticleEmitter>().emit=true;

					break;
				case "Smoke":
					child.GetComponent<ParticleEmitter>().emit=true;
					break;
				}
				
				
			}
			
			// The short delay lets the fire and smoke emitters start before the cube disappears.
			Destroy(hit.gameObject,.25f);
			
		}
		
		if(hit.gameObject.tag=="500"){
			PlayerStats.GiveCoin.lvlCoins+=500;
			
		}
		if(hit.gameObject.tag=="300"){
			PlayerStats.GiveCoin.lvlCoins+=300;
		}
		if(hit.gameObject.tag=="150"){
			PlayerStats.GiveCoin.lvlCoins+=150;
		}
		if(hit.gameObject.tag=="50"){
			PlayerStats.GiveCoin.lvlCoins+=50;
		}
		
	}
	
		void OnTriggerEnter(Collider hit)
		{
			if(hit.gameObject.tag == "Finish")
			{
				// Adds a 250-coin finish reward. It then saves the level totals and the running
				// totals before switching scenes.
				timerScript.BestTime(timerScript.GetTime());
				PlayerStats.GiveCoin.lvlCoins+=250;
				PlayerPrefs.SetInt("LevelCoins",PlayerStats.GiveCoin.lvlCoins);
				PlayerPrefs.SetInt("SavedCoins",PlayerStats.GiveCoin.coins+PlayerStats.GiveCoin.lvlCoins);
				
				PlayerPrefs.SetInt("LevelFlips",PlayerStats.Flips.lvlFlips);
				PlayerPrefs.SetInt("Flips",PlayerStats.Flips.flips+PlayerStats.Flips.lvlFlips);
				Application.LoadLevel("Level_Completed");

			}
			
			if(hit.gameObject.tag == "Nitro")
			{
				
				nitroScript=hit.gameObject.GetComponent<Nitro>();
				nitro=true;
				nitroTime=nitroScript.nitroActiveTime;
				// The pickup's speed is scaled by this car's multiplier. For example, 100 × 1.5
				// gives a force of 150 per step.
				nitroSpeed=nitroScript.nitroSpeed*carNitroSpeed;
				audio.PlayOneShot(nitroScript.nitroSound,5f);
				// Destroying the pickup means each one can boost only once.
				Destroy(hit.gameObject);
			}

		}
	
	
}
