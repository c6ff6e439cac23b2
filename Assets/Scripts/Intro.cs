using UnityEngine;

public class Intro : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Seeds first-run defaults that LoadingScreen and MenuHandler read.
		if(!PlayerPrefs.HasKey ("SavedLevel")){
            PlayerPrefs.SetInt("SavedLevel",1);
		}
		if(!PlayerPrefs.HasKey ("SettingsDone")){
    		PlayerPrefs.SetInt("SettingsDone",0);
		}
	}
	
	// Update is called once per frame
	float alpha = -0.1f;
	void Update () {
		// Alpha rises 0.2 per second from -0.1, so the Garage scene loads after about 3 seconds.
		alpha += Time.deltaTime * 0.2f;
		this.gameObject.guiTexture.color = new Color(0.5f,0.5f,0.5f,alpha);
		if(alpha >= 0.5f){
			Application.LoadLevel("Garage");
		}
	}
}
