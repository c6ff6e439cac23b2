/*
 * Shows the stored longest jump, highest jump and coin totals from PlayerPrefs, with text sized to
 * the screen width. A touch on the back button loads the Garage scene. Escape hides the stats
 * panel (menus[2]) and brings back the main panel (menus[0]).
 */
using UnityEngine;

public class MyStats : MonoBehaviour
{
	MenuHandler menuHandler;
	public GUIText longestJump, highestJump, coins;
	public GUITexture backBtn;

	void Awake()
	{
		menuHandler = GameObject.Find("GameMaster").GetComponent<MenuHandler>();
		longestJump.text = PlayerPrefs.GetInt("LongestJump").ToString() + " m";
		highestJump.text = PlayerPrefs.GetInt("HighestJump").ToString() + " m";
		coins.text = PlayerPrefs.GetInt("SavedCoins").ToString();
	}

	void Start()
	{
		// Text scales with width; an 800-pixel screen gives size 40.
		longestJump.fontSize = Screen.width / 20;
		highestJump.fontSize = Screen.width / 20;
		coins.fontSize = Screen.width / 20;
	}

	void Update()
	{
		if (PlayerPrefs.GetInt("Sound Mute") == 1)
		{
			AudioListener.pause = true;
		}
		else
		{
			AudioListener.pause = false;
		}
		foreach (Touch touch in Input.touches)
		{
			if (backBtn.HitTest(touch.position))
			{
				audio.Play();
				Application.LoadLevel("Garage");
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			menuHandler.menus[2].SetActive(false);
			menuHandler.menus[0].SetActive(true);
		}
	}
}
