using UnityEngine;
using System.Xml.Serialization;

public class LoadingScreen : MonoBehaviour {
	public float progress;
	public GUIText level;
	public GUIText percantage;
	private int savedLevel;
	private int currentLevel;
	
	void Awake(){
		progress = 0;
		savedLevel = PlayerPrefs.GetInt ("SavedLevel");
		currentLevel = PlayerPrefs.GetInt ("CurrentLevel");
	}
	void Start(){
		level.fontSize = Screen.width/20;
		percantage.fontSize = Screen.width/20;
	}
	
	/// <summary>
	/// Both loaders run every frame. A level loads only once its stream progress reaches 1.
	/// </summary>
	void Update () {
		LoadSavedLevel(currentLevel, savedLevel);//load saved level
        LoadNextLevel(currentLevel, savedLevel);//load current level
	}

	//loads the last level the player has unlocked, so they don't have to start from zero
	void LoadSavedLevel(int currentLevel, int savedLevel){
		progress = Application.GetStreamProgressForLevel("Level_" + savedLevel);
		level.text = "Level " + savedLevel;
        // Loads the saved level only when it equals the current level.
        if(savedLevel - currentLevel == 0 && progress == 1f){
			level.text =  "Level " + savedLevel;
            Application.LoadLevel("Level_"+savedLevel);
        }
		float percent = progress * 100f;
		percantage.text = percent.ToString() + " %";
	}
	//Loads the next level, starts from level_1 and if finished with level_1, countinues and loads level_2 untill
	//currentLevel == savedLevel
	void LoadNextLevel(int currentLevel, int savedLevel){
		// Progress is taken for the next level, the one that is loaded by its "Level_" name.
		progress = Application.GetStreamProgressForLevel("Level_" + (currentLevel + 1));
		// Moves one level forward as long as current and saved levels differ.
		if(progress ==  1f && Mathf.Abs(savedLevel - currentLevel) >= 1 ){
			currentLevel++;
			level.text =  "Level " + currentLevel;
			Application.LoadLevel("Level_"+ currentLevel);
		}
		float percent = progress * 100f;
		percantage.text = percent.ToString() + " %";
	}
}
