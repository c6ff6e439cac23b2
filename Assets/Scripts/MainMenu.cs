/*
 * Runs the main menu as a small string-keyed state machine. In the "Menu" state, a press on a
 * button stores the choice in menuSelect, plays the click sound and swaps in the highlighted
 * texture. A later pass through the switch then acts on that choice: it loads a scene, quits, or
 * swaps MenuHandler panels and returns to "Menu". Awake uses saved progress in PlayerPrefs to
 * decide whether New Game or Resume is offered. Update reapplies the mute preference every frame
 * and sends input to touch handling on Android and to mouse-position handling on Windows and the
 * web players.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	MenuHandler menuHandler;
	public GUITexture coins;
	/// <summary>
	/// "Menu" is the only state that reads buttons; any other value is carried out on the next pass
	/// through the switch, which is the next touch in the same frame or a later frame.
	/// </summary>
	string menuSelect = "Menu";
	/// <summary>
	/// Cleared by LoadOnStart when saved progress exists, so New Game stays inert even if its
	/// texture is hit.
	/// </summary>
	bool activeNewGameButton = true;
	public GUITexture credits, credits_on, newGame, newGame_on, resume, resume_on, selectLevel, selectLevel_on, stats, stats_on, settings, settings_on, quit, quit_on;
	public GUITexture facebook;
	int currLevel;

	void Awake()
	{
		currLevel = PlayerPrefs.GetInt("CurrentLevel");
		LoadOnStart();
		// menus[0] is the main panel; Stats turns on menus[2] and Settings turns on menus[1], each
		// hiding menus[0].
		menuHandler = GameObject.Find("GameMaster").GetComponent<MenuHandler>();
	}

	void Update()
	{
		// Checked every frame, so a mute change made on another panel takes effect here at once.
		if (PlayerPrefs.GetInt("Sound Mute") == 1)
		{
			AudioListener.pause = true;
		}
		else
		{
			AudioListener.pause = false;
		}
		
		if (Application.platform == RuntimePlatform.Android)
		{
			TouchControl();
		}
		// Platforms not in either test get no menu input.
		if (Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.WindowsEditor ||
			Application.platform == RuntimePlatform.WindowsWebPlayer ||
			Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			KeyboardControl();
		}
	}

	void TouchControl()
	{
		foreach (Touch touch in Input.touches)
		{
			// The coins texture is tested for every touch, regardless of the menu state, and
			// destroys the first object tagged "Trigger".
			if (coins.HitTest(touch.position))
			{
				Destroy(GameObject.FindGameObjectWithTag("Trigger"));
			}
			switch (menuSelect)
			{
			case "Menu":
				{
					if (newGame.HitTest(touch.position) && activeNewGameButton)
					{
						// Starting over resets the saved progress to level 1.
						PlayerPrefs.SetInt("SavedLevel", 1);
						menuSelect = "NewGame";
						audio.Play();
						newGame.texture = newGame_on.texture;
                    
					}
					if (resume.HitTest(touch.position))
					{
						// Copies SavedLevel into CurrentLevel before the "Resume" case loads the
						// loading scene.
						PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("SavedLevel"));
						menuSelect = "Resume";
						audio.Play();
						resume.texture = resume_on.texture;
					}
					if (selectLevel.HitTest(touch.position))
					{
						audio.Play();
						menuSelect = "SelectLevel";
						selectLevel.texture = selectLevel_on.texture;
					}
					if (stats.HitTest(touch.position))
					{
						audio.Play();
						menuSelect = "Stats";
					}
					if (settings.HitTest(touch.position))
					{
						audio.Play();
						menuSelect = "Settings";
					}
					if (credits.HitTest(touch.position))
					{
						audio.Play();
						menuSelect = "Credits";
						credits.texture = credits_on.texture;
					}
					if (quit.HitTest(touch.position))
					{
						audio.Play();
						menuSelect = "Quit";
						quit.texture = quit_on.texture;
					}
					break;
				}
			case "NewGame":
				{
					Application.LoadLevel("LoadingScene");
					// The new-game path also clears MobileControl.CanTouch.canTouch and turns the
					// facebook texture on as it leaves.
					MobileControl.CanTouch.canTouch = false;
					facebook.enabled = true;
					break;
				}
			case "Resume":
				{
					Application.LoadLevel("LoadingScene");
					MobileControl.CanTouch.canTouch = false;
					break;
				}
			case "SelectLevel":
				{
					Application.LoadLevel("LevelSelection");
					break;
				}
			case "Stats":
				{
					menuHandler.menus[2].SetActive(true);
					menuHandler.menus[0].SetActive(false);
					facebook.enabled = false;
					// Returning to "Menu" lets this script read button presses again once menus[0]
					// is reactivated.
					menuSelect = "Menu";
					break;
				}
			case "Settings":
				{
					menuHandler.menus[1].SetActive(true);
					menuHandler.menus[0].SetActive(false);
					facebook.enabled = false;
					menuSelect = "Menu";
					break;
				}
			case "Credits":
				{
					Application.LoadLevel("Credits");
					break;
				}
			case "Quit":
				{
					Application.Quit();
					break;
				}
			}
           
			// Tested for every touch whatever the state, so it can fire on the same touch as a
			// menu choice.
			if (facebook.HitTest(touch.position))
			{
				Application.OpenURL("fb://page/123456789012345");
			}
		}
	}

	void KeyboardControl()
	{
		// Tests the current mouse position once per frame.
		switch (menuSelect)
		{
		case "Menu":
			{
				if (newGame.HitTest(Input.mousePosition) && activeNewGameButton)
				{
					PlayerPrefs.SetInt("SavedLevel", 1);
					menuSelect = "NewGame";
					audio.Play();
					newGame.texture = newGame_on.texture;
                    
				}
				if (resume.HitTest(Input.mousePosition))
				{
					PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("SavedLevel"));
					menuSelect = "Resume";
					audio.Play();
					resume.texture = resume_on.texture;
				}
				if (selectLevel.HitTest(Input.mousePosition))
				{
					audio.Play();
					menuSelect = "SelectLevel";
					selectLevel.texture = selectLevel_on.texture;
				}
				if (stats.HitTest(Input.mousePosition))
				{
					menuSelect = "Stats";
					audio.Play();
				}
				if (settings.HitTest(Input.mousePosition))
				{
					menuSelect = "Settings";
					audio.Play();
				}
				if (credits.HitTest(Input.mousePosition))
				{
					menuSelect = "Credits";
					audio.Play();
					credits.texture = credits_on.texture;
				}
				break;
			}
		case "NewGame":
			{
				Application.LoadLevel("LoadingScene");
				break;
			}
		case "Resume":
			{
				Application.LoadLevel("LoadingScene");
				break;
			}
		case "SelectLevel":
			{
				Application.LoadLevel("LevelSelection");
				break;
			}
		case "Stats":
			{
				menuHandler.menus[2].SetActive(true);
				menuHandler.menus[0].SetActive(false);
				menuSelect = "Menu";
				break;
			}
		case "Settings":
			{
				menuHandler.menus[1].SetActive(true);
				menuHandler.menus[0].SetActive(false);
				menuSelect = "Menu";
				break;
			}
		case "Credits":
			{
				Application.LoadLevel("Credits");
				break;
			}
		}
	}

	void LoadOnStart()
	{
		// A saved level above 1 means progress exists. For example, SavedLevel 3 hides New Game
		// and shows Resume, while 0 (key never set) or 1 shows New Game only.
		if (PlayerPrefs.GetInt("SavedLevel") > 1)
		{
			newGame.gameObject.SetActive(false);
			activeNewGameButton = false;
			resume.gameObject.SetActive(true);
		}
		else
		{
			newGame.gameObject.SetActive(true);
			resume.gameObject.SetActive(false);  
		}
        
		// GetInt returns 0 for a missing key, so a first run stores a steering value of 35.
		if (PlayerPrefs.GetInt("Steering") == 0)
		{
			PlayerPrefs.SetInt("Steering", 35);
		}
	}
}
