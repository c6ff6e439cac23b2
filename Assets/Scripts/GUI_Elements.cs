/*
 * Collects every GUITexture in the scene at Awake, sorts them by name, and hands them out by
 * position to the public button fields. Any values set on those fields in the inspector are
 * overwritten this way. The mapping only holds if the scene has at least 23 GUITextures whose
 * alphabetical order matches the field order. Start then caches the tagged car's script and hides
 * the pressed pedal and arrow images.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUI_Elements : MonoBehaviour {
	private PlayerCar_Script carScript;

	public GUITexture brakePedal;
	public GUITexture brakePedal_on;

	public GUITexture camCorder;

	public GUITexture continuen;
	public GUITexture continue_on;

	public GUITexture gameOver;

	public GUITexture gasPedal;
	public GUITexture gasPedal_on;

	public GUITexture left;
	public GUITexture left_on;

	public GUITexture menu;
	public GUITexture menu_on;

	public GUITexture no;
	public GUITexture no_on;

	public GUITexture pause;
	public GUITexture pause_on;

	public GUITexture repeat;
	public GUITexture repeat_on;

	public GUITexture right;
	public GUITexture right_on;

	public GUITexture timerBackground;

	public GUITexture yes;
	public GUITexture yes_on;

	public List<GUITexture> texture = new List<GUITexture>() ;

	private void Awake () {
		// The list is re-sorted after each add, so when the loop ends it holds every GUITexture in
		// name order.
		foreach (GUITexture foundTexture in FindObjectsOfType(typeof(GUITexture)) as GUITexture[]) { // Find all GUITexture
			texture.Add(foundTexture);   // All GUITexture are being added to the List 
			texture.Sort(SortByName); // Sort the list
		}
		AssignTextures ();

	}

	private void Start () {
		carScript = GameObject.FindGameObjectWithTag("Car").GetComponent<PlayerCar_Script>();

		// The pressed versions start hidden, so only the plain pedal and arrow images show at
		// first.
		brakePedal_on.enabled = false;
		gasPedal_on.enabled = false;
		left_on.enabled = false;
		right_on.enabled = false;

	}

	/// <summary>
	/// Two textures with equal names compare as 0, so their order relative to each other is not
	/// fixed.
	/// </summary>
	private static int SortByName(GUITexture texture1, GUITexture texture2) {
		return texture1.name.CompareTo(texture2.name);
	}// This is for sorting the texture in alphabetical order.

	/// <summary>
	/// A texture that sorts first becomes brakePedal. An extra texture sorting in between shifts
	/// every later field, and fewer than 23 textures throws on the missing index.
	/// </summary>
	private void AssignTextures () {
		brakePedal = texture[0];
		brakePedal_on = texture[1];
		camCorder = texture[2];
		continuen = texture [3];
		continue_on = texture [4];
		gameOver = texture [5];
		gasPedal = texture[6];
		gasPedal_on = texture[7];
		left = texture[8];
		left_on = texture[9];
		menu = texture[10];
		menu_on = texture[11];
		no = texture[12];
		no_on = texture[13];
		pause = texture[14];
		pause_on = texture[15];
		repeat = texture[16];
		repeat_on = texture[17];
		right = texture[18];
		right_on = texture[19];
		timerBackground = texture[20];
		yes = texture[21];
		yes_on = texture[22];
	}
}
