using UnityEngine;

/// <summary>
/// Shows the results of a finished level, unlocks the next one and offers next or retry.
/// </summary>
public class LevelComplete : MonoBehaviour {
	private CAudioManager sound;

	public GUIText bestTime;
	public GUIText longestJumpRecord, highestJumpRecord;
	public GUIText longestJump, highestJump;
	public GUIText coins;
	public GUIText timeBonus, time;
	public GUIText levelBonus, cubeBonus;

	public GUITexture next, next_on;
	public GUITexture retry, retry_on;

	private int currLevel;
	private int otherPoint;
	private int levelPoint = 1000; // Points for each level 
	/// <summary>
	/// savedLevel is static, so it is shared across scenes and instances for the life of the app.
	/// </summary>
	public struct setLevel {
		public static int savedLevel;
	} // We are using the Struck for that all script have access to this value and there won't be any problem.

	// Use this for initialization
	private void Awake () {
		bestTime.enabled = false;
		// otherPoint is what is left of LevelCoins after the time bonus, cube bonus and 1000 level
		// points; for example 1800 - 300 - 100 - 1000 = 400.
		otherPoint = PlayerPrefs.GetInt("LevelCoins") - PlayerPrefs.GetInt("TimeBonus") - PlayerPrefs.GetInt("CubeBonus") - levelPoint;
		//LevelCoins is total points that get the player when he complete the level. We are exclude the Time Bonus, Cube Bonus and Level Points.
		currLevel = PlayerPrefs.GetInt("CurrentLevel");//This is for to know the current level.
		setLevel.savedLevel = PlayerPrefs.GetInt ("SavedLevel"); //To save the level, that player played yet.
		longestJumpRecord.text = PlayerPrefs.GetInt("LongestJump").ToString() + " m";
		highestJumpRecord.text = PlayerPrefs.GetInt("HighestJump").ToString() + " m";
		longestJump.text = PlayerPrefs.GetInt("LongestInLevel").ToString() + " m";
		highestJump.text = PlayerPrefs.GetInt("HighestInLevel").ToString() + " m";
		coins.text = (otherPoint + levelPoint + PlayerPrefs.GetInt("TimeBonus") + PlayerPrefs.GetInt("CubeBonus")).ToString();
		// CurrentLevel is the zero-based index saved by level selection, while level selection
		// reads BestTime_ keys with the one-based number, so the two may read different keys.
		string savedTime = PlayerPrefs.GetFloat("BestTime_"+currLevel).ToString();
		time.text = savedTime.Length > 5 ? savedTime.Substring(0, 5) : savedTime;
		timeBonus.text = PlayerPrefs.GetInt("TimeBonus").ToString();
		timeBonus.color = Color.red;
		levelBonus.text = (levelPoint + otherPoint).ToString();
		levelBonus.color = Color.red;
		cubeBonus.text = PlayerPrefs.GetInt("CubeBonus").ToString();
		cubeBonus.color = Color.red;

		// Only finishing the highest unlocked level unlocks another; replaying an older level
		// changes nothing.
		if (setLevel.savedLevel - currLevel == 0) { // For the Save Level system. If Current Level is equal to Saved Level, we are increasing the Saved Level and saving that.
			setLevel.savedLevel++;
			PlayerPrefs.SetInt("SavedLevel", setLevel.savedLevel);
		}


	}
	
	private void Start () {
		sound = GetComponent<CAudioManager>();

		bestTime.fontSize = Screen.width / 25;
		longestJumpRecord.fontSize = Screen.width / 25;
		highestJumpRecord.fontSize = Screen.width / 25;
		longestJump.fontSize = Screen.width / 25;
		highestJump.fontSize = Screen.width / 25;
		coins.fontSize = Screen.width / 25;
		timeBonus.fontSize = Screen.width / 25;
		time.fontSize = Screen.width / 25;
		levelBonus.fontSize = Screen.width / 25;
		cubeBonus.fontSize = Screen.width / 25;
	}

	// Update is called once per frame
	void Update () {
		ShowBestTime ();

		foreach (Touch touch in Input.touches) {
			if (next.HitTest (touch.position)) { // We are going to the next level
				next.texture = next_on.texture;
				sound.Play (false, 0);
				if (currLevel >= setLevel.savedLevel) {
					PlayerPrefs.SetInt ("SavedLevel", setLevel.savedLevel);
				}
				Application.LoadLevel ("LoadingScene");
				
			}
			if (retry.HitTest (touch.position)) { // We are going to restart the same level
				retry.texture = retry_on.texture;
				sound.Play (false, 0);
				// currLevel is used as a scene build index here, so the scene order in the build
				// settings must match the level numbers.
				Application.LoadLevel (currLevel);
				
			}
		}
		if (Input.GetKeyDown (KeyCode.Return)) { // We are going to the next level (For the computer, not mobile)
			if (currLevel >= setLevel.savedLevel) {
				PlayerPrefs.SetInt ("SavedLevel", setLevel.savedLevel);
			}
			Application.LoadLevel ("LoadingScene");
		}
		next.color = Flash (next.color, 1.0f); // Flashing the Next texture
	}

	private Color Flash (Color color, float speed) { // Flashing method
		speed = Time.time * speed * 2 * Mathf.PI;
		speed = Mathf.Cos (speed) * 0.5f + 0.5f;
		color.a = speed + 0.1f;
		return color;
	}
	private void ShowBestTime () {
		int currLevel = PlayerPrefs.GetInt("CurrentLevel");
		float saveTime = PlayerPrefs.GetFloat ("BestTime_" + currLevel);
		float playerCurrTime = PlayerPrefs.GetFloat ("LevelTime");
		// The saved best time already holds this run's time when it set a record.
		if(playerCurrTime <= saveTime) { // Showing "SUPER BEST TIME!" message
			bestTime.enabled = true;
		}
	}
}
