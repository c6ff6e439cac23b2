using UnityEngine;

public class MenuHandler : MonoBehaviour{
	//Gameobject array which holds the menu parents 
	//Menus[0] = Initial main menu
	//Menus[1] = Settings menu which can only be visited after the initial menu
	public GameObject[] menus;
	
	/// <summary>
	/// Needs at least three menus. If SettingsDone holds any value other than 0 or 1, neither
	/// branch runs.
	/// </summary>
	void Awake(){
		if(PlayerPrefs.GetInt("SettingsDone") == 1){
			menus[0].SetActive(true);//Initial menu active on game launch
			menus[1].SetActive(false);
			menus[2].SetActive(false);
		}
		if(PlayerPrefs.GetInt("SettingsDone") == 0){
			menus[0].SetActive(false);
			menus[1].SetActive(true);//Only the first time the player starts the game, the settings menu shows up
			menus[2].SetActive(false);
		}
	}
}
