using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the in-race pause menu, with touch on Android and keyboard and mouse on Windows and web
/// players.
/// </summary>
public class PauseMenu : MonoBehaviour {
	private GUI_Elements guiScript;
	private MobileControl controlScript;
	private CAudioManager sound;
	private CarLoad carLoadScript;

	private string pauseMenu;
	private bool showPause;
	private bool showYesNo;
	private bool repeat;

	public GUISkin skin;

	/// <summary>
	/// activateTouch is false while paused, so Pause and Repeat cannot fire again until the menu
	/// closes.
	/// </summary>
	private bool activateTouch = true;
	
	private void Awake () {
		guiScript = GetComponent<GUI_Elements> ();
		sound = GetComponent<CAudioManager> ();
		// Repeat stays disabled for 3 seconds after the scene loads.
		StartCoroutine("RepeatButton");// We need wait to click on the Repeat button until 3 seconds, because of the camera.
	}

	private void Start () {
		controlScript = GetComponent<MobileControl>();
		DisableButtons ();
		showPause = false;
		skin.button.fontSize = Screen.width / 50;
		skin.label.fontSize = Screen.width / 50;
		skin.window.fontSize = Screen.width / 50;
	}

	private void Update () {
		if(Application.platform == RuntimePlatform.Android){//Touching
			TouchControl ();
		}
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsWebPlayer
		    || Application.platform == RuntimePlatform.OSXWebPlayer) { // Keyboard
			// MobileControl.Keyboard is called from here, so driving by keyboard only works on
			// these platforms.
			controlScript.Keyboard();
			KeyboardControl ();
		}
	}


	private void OnGUI () {
		if (showYesNo) { // if showYesNo are true, get in the MainMenuWindow
			MainMenuWindow ();
		}
	}

/**************************************** TOUCH CONTROL AND KEYBOARD **************************************************/

	private void TouchControl () { // These are all managing that how we can switch between objects.
		// All menu logic runs inside the touch loop, so with no touches the state does not change,
		// and the Continue state only resumes on a later touch.
		foreach (Touch touch in Input.touches) {
			if (guiScript.pause.HitTest(touch.position) && activateTouch) // Pause Game
			{
				sound.Play(false, 0);
				showPause = true;
				activateTouch = false;
				pauseMenu = "Pause";
				// timeScale 0 stops WaitForSeconds coroutines and deltaTime-based motion until it
				// is set back to 1.
				Time.timeScale = 0;
				guiScript.pause.enabled = false;
				guiScript.pause_on.enabled = true;
			}
			if(guiScript.repeat.HitTest(touch.position) && activateTouch && repeat){//Repeat the Game
				sound.Play(false, 0);
				Application.LoadLevel (Application.loadedLevel); // Restart the scene
				guiScript.repeat.texture = guiScript.repeat_on.texture;
				
			}
			// The menu is a small state machine: Pause shows Continue and Menu, Continue resumes
			// the game, MainMenu waits for yes or no.
			if (showPause) {
				switch (pauseMenu) { // Case for Game Pause
				case "Pause":
					EnableButtons ();
					if (guiScript.continuen.HitTest (touch.position)) {
						sound.Play(false, 0);
						guiScript.continuen.enabled = false;
						guiScript.continue_on.enabled = true;
						// Continue only changes state here; the resume happens on the next pass
						// through the Continue case.
						pauseMenu = "Continue";
					}
					if (guiScript.menu.HitTest (touch.position)) { // If the play want to quit the game. A window will appear with question.
						sound.Play(false, 0);
						guiScript.menu.enabled = false;
						guiScript.menu_on.enabled = true;
						guiScript.yes.enabled = true;
						guiScript.no.enabled = true;
						pauseMenu = "MainMenu";
						showYesNo = true;
					}
					break;
				case "Continue": // Player can get back to the game 
					showPause = false;
					guiScript.pause.enabled = true;
					guiScript.pause_on.enabled = false;
					Time.timeScale = 1;
					break;
				
				case "MainMenu":
					if(showYesNo) {
						guiScript.menu.enabled = false;
						guiScript.menu_on.enabled = false;
						guiScript.continuen.enabled = false;
					Time.timeScale = 0f;
					if (guiScript.yes.HitTest (touch.position)) {
							sound.Play(false, 0);
							guiScript.yes.enabled = false;
							guiScript.yes_on.enabled = true;
							Application.LoadLevel("Garage"); // To get back to the Main Menu
							// Coins gathered in the aborted race are discarded on returning to the
							// Garage.
							PlayerStats.GiveCoin.coins = 0;
							Time.timeScale = 1;
						} else
						if (guiScript.no.HitTest (touch.position)) {
							sound.Play(false, 0);
							guiScript.no.enabled = false;
							guiScript.no_on.enabled = true;
							showYesNo = false;
							// No returns to the Pause state, which shows Continue and Menu again
							// while the game stays frozen.
							pauseMenu = "Pause";
							Time.timeScale = 0f;
							guiScript.no_on.enabled = false;
							guiScript.yes.enabled = false;
						}
					}
					break;
				}
			}
			// Every frame without a pause hides the menu buttons again and lets touch pause the
			// game.
			if (!showPause) { // If game is not pausing
				activateTouch = true;
				DisableButtons();
			}
		}
	}

	private void KeyboardControl () { // These are all managing that how we can switch between objects.
		if (Input.GetKeyDown (KeyCode.Escape) && activateTouch) // Pause Game
		{
			showPause = true;
			activateTouch = false;
			pauseMenu = "Pause";
			Time.timeScale = 0;
			guiScript.pause.enabled = false;
			guiScript.pause_on.enabled = true;
		}
		// Unlike the touch path, R does not wait for the 3-second Repeat delay.
		if(Input.GetKeyDown(KeyCode.R) && activateTouch){//Repeat the Game
			Application.LoadLevel (Application.loadedLevel); // Restart the scene
			guiScript.repeat.texture = guiScript.repeat_on.texture;
			
		}
		if (showPause) {
			switch (pauseMenu) { // Case for Game Pause
			case "Pause":
				EnableButtons ();
				// Keyboard mode uses mouse position for hits without a click check, so hovering
				// over a button selects it.
				if (guiScript.continuen.HitTest (Input.mousePosition)) {
					guiScript.continuen.enabled = false;
					guiScript.continue_on.enabled = true;
					pauseMenu = "Continue";
				}
				if (guiScript.menu.HitTest (Input.mousePosition)) { // If the play want to quit the game. A window will appear with question.
					guiScript.menu.enabled = false;
					guiScript.menu_on.enabled = true;
					guiScript.yes.enabled = true;
					guiScript.no.enabled = true;
					pauseMenu = "MainMenu";
					showYesNo = true;
				}
				break;
			case "Continue": // Player can get back to the game 
				showPause = false;
				guiScript.pause.enabled = true;
				guiScript.pause_on.enabled = false;
				Time.timeScale = 1;
				break;
				
			case "MainMenu":
				if(showYesNo) {
					guiScript.menu.enabled = false;
					guiScript.menu_on.enabled = false;
					guiScript.continuen.enabled = false;
					Time.timeScale = 0f;
					if (guiScript.yes.HitTest (Input.mousePosition)) {
						guiScript.yes.enabled = false;
						guiScript.yes_on.enabled = true;
						Application.LoadLevel("Garage"); // To get back to the Main Menu
						PlayerStats.GiveCoin.coins = 0;
						Time.timeScale = 1;
					} else
					if (guiScript.no.HitTest (Input.mousePosition)) {
						guiScript.no.enabled = false;
						guiScript.no_on.enabled = true;
						showYesNo = false;
						pauseMenu = "Pause";
						Time.timeScale = 0f;
						guiScript.no_on.enabled = false;
						guiScript.yes.enabled = false;
					}
				}
				break;
			}
		}
		if (!showPause) { // If game is not pausing
			activateTouch = true;
			DisableButtons();
		}
	}

/************************************************ OTHERS ************************************************************/

	private void DisableButtons () // Disabling all buttons that use in Touch Control or Keyboard
	{
		guiScript.continuen.enabled = false;
		guiScript.continue_on.enabled = false;
		guiScript.menu.enabled = false;
		guiScript.menu_on.enabled = false;
		guiScript.no.enabled = false;
		guiScript.no_on.enabled = false;
		guiScript.yes.enabled = false;
		guiScript.yes_on.enabled = false;
		guiScript.pause_on.enabled = false;
		guiScript.repeat_on.enabled = false;
	}

	private void EnableButtons () // Enabling all buttons that use in Touch Control or Keyboard
	{
		guiScript.menu.enabled = true;
		guiScript.continuen.enabled = true;
	}

	private void MainMenuWindow () { // A window that will use in case if the player wants to quit the game.
		// The window is about 350x100 pixels at roughly the screen center; it is drawn whenever
		// showYesNo is true.
		GUILayout.Window(0, new Rect(Screen.width / 2 - 200, Screen.height / 2 - 100, 350, 100), MainMenuMessage, "Back to Main Menu");
	}

	private void MainMenuMessage (int windowID) { // A message for the window, that player will see.
		GUILayout.Label ("Are you sure that you want go back to the Main Menu?");
	}

	private IEnumerator RepeatButton () { // We need wait to click on the Repeat button until 3 seconds, because of the camera.
		yield return new WaitForSeconds(3);
		repeat = true;
	}
}
