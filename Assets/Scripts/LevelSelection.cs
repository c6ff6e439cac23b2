using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows one level picture at a time, lets the player step through levels 1 to 20 with arrows and
/// starts the shown level only if it is not beyond the saved progress.
/// </summary>
public class LevelSelection : MonoBehaviour {
	private CAudioManager sound;
	public GUITexture level;
	public GUITexture right, left;
	public GUITexture start, start_on;
	public GUIText levelName;
	public GUIText time;
	private List<Texture2D> textureList;
	private int currLevel = 1;
	private int savedLevel;

	private void Awake () {
		MobileControl.CanTouch.canTouch = false; //To avoid the game play after the event. It works only on mobile device.
		GetLevelImages();
		sound = GetComponent<CAudioManager>();
		// SavedLevel is the highest unlocked level; with no key yet it reads 0, so every level
		// shows as not activated.
		savedLevel = PlayerPrefs.GetInt("SavedLevel");
		textureList = new List<Texture2D>(GetLevelImages());
		// Textures are sorted by name so index currLevel - 1 picks that level's picture; names
		// must sort in level order, and fewer than 20 textures throws when the player reaches a
		// missing index.
		textureList.Sort(SortByName);
		// Touch stays blocked for 0.3 seconds so the touch that opened this scene does not also
		// press Start.
		StartCoroutine(WaitForTouch(0.3f));
	}

	private void Start () {
		levelName.fontSize = Screen.width / 20;
		time.fontSize = Screen.width / 20;
	}

	private void Update () {
		if(Input.GetKey(KeyCode.Escape)){ // Go back to the Main Menu
			Application.LoadLevel("Garage");
		}
		StartGame ();
		// Level() both reads the arrows and clamps currLevel, so it must run every frame before
		// the picture is chosen.
		level.texture = textureList[Level () - 1];

	}

	private void StartGame () {
		foreach (Touch touch in Input.touches) {
			if (MobileControl.CanTouch.canTouch && start.HitTest (touch.position)) //Start the selected level when the start button is touched
			{
				sound.Play(false, 0);
				start.texture = start_on.texture;
				if(currLevel <= savedLevel){
					// CurrentLevel is stored zero-based: starting level 3 saves 2.
					PlayerPrefs.SetInt("CurrentLevel", (currLevel -1)); // This is for the highestScore.
					Application.LoadLevel ("LoadingScene");
				}
			}
		}
		// Touches on Start for a locked level still play the sound and swap the texture but load
		// nothing.
		if(currLevel > savedLevel){
			level.color = new Color(0.2f, 0.2f, 0.2f);
			levelName.text = "Level "+currLevel+" not activated yet";
		}
		else{
			level.color = new Color(0.8f, 0.8f, 0.8f);
			levelName.text = "Level "+currLevel;
		}

	}

	private Texture2D[] GetLevelImages () {   // This method is loading all the texture from the folder(LevelSelection/LevelPic)
		return Resources.LoadAll<Texture2D>("LevelSelection/LevelPic/");
	}

	private int Level () {
		// The clamp runs before the arrows move currLevel, so a press can leave it at 0 or 21 for
		// the rest of this call; the hidden arrow at each end keeps that from happening in
		// practice.
		if (currLevel <= 1) { // If currLevel is equal or smaller than 1, we are putting that into 1
			currLevel = 1;
		}
		if (currLevel >= 20) {  // If currLevel is equal or greater than 20, we are putting that into 20.
			currLevel = 20;
		}
		if(RightButton(right)) { // When we click on the right button,currLevel number increase
			currLevel++;
		}
		if(LeftButton(left)) { // When we click on the left button,currLevel number decrease
			currLevel--;
		}
		if (!PlayerPrefs.HasKey("BestTime_"+currLevel)) { // If player didn't play the level, a message is shown instead of the time
			time.text = "You didn't play this level";
		} else { // Showing the time, cutting the unneccecery characters
			string bestTimeText = PlayerPrefs.GetFloat("BestTime_"+currLevel).ToString();
			// The float is cut to its first five characters, so 12.3456 shows as 12.34 and 123.456
			// as 123.4.
			time.text = "Best Time : " + (bestTimeText.Length > 5 ? bestTimeText.Substring(0, 5) : bestTimeText);
		}
		return currLevel;
	}

	private bool RightButton (GUITexture rightArrow) { // Button for the right arrow
		bool clickRight = false; 
		// Only the last touch in the list decides the result, because every other touch resets the
		// flag.
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began && rightArrow.HitTest (touch.position)) // When we click on the Right button
			{
				clickRight = true;
				sound.Play(false, 0);
			} else {
				clickRight = false;
			}
		}

		// The right arrow is hidden at level 20, the top of the range.
		if (currLevel >= 1 && currLevel < 20) { // Current Level is greater than 0 and smaller than 20
			rightArrow.color = Fade(rightArrow.color, 1.0f); // This will make the arrow texture flash.
			rightArrow.enabled = true;
		} else {
			rightArrow.enabled = false;
		}
		return clickRight;
	}

	private bool LeftButton (GUITexture leftArrow) { // Button for the left arrow
		bool clickLeft = false;
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began && leftArrow.HitTest (touch.position)) // When we click on the Left button
			{
				clickLeft = true;
				sound.Play(false, 0);
			} else {
				clickLeft = false;
			}
		}

		// The left arrow is hidden at level 1, the bottom of the range.
		if (currLevel >= 2 && currLevel <= 20) { // Current Level is greater or equal 2 and smaller or equal 20
			leftArrow.color = Fade(leftArrow.color, 1.0f); // This will make the arrow texture flash.
			leftArrow.enabled = true;
		} else {
			leftArrow.enabled = false;
		}
		return clickLeft;
	}

	private Color Fade(Color color, float speed) {
		// Alpha follows a cosine with one full cycle per second at speed 1, ranging from 0.1 to
		// 1.1.
		speed = Time.time * speed * 2 * Mathf.PI; // Flashing the texture to be visible
		speed = Mathf.Cos(speed) * 0.5f + 0.5f;
		color.a = speed + 0.1f;  // Making the arrows opaque or fade
		return color;
	}

	private static int SortByName(Texture2D texture1, Texture2D texture2) {
		return texture1.name.CompareTo(texture2.name);
	}

	private IEnumerator WaitForTouch(float delay){
		yield return new WaitForSeconds (delay);
		MobileControl.CanTouch.canTouch = true;
	}

}
