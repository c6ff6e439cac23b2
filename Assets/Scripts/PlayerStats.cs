/*
 * Measures jumps of the player car and keeps jump records. Awake resets per-level counters and
 * prefs, and loads saved records and coins into static fields that other scripts share. Each
 * frame, while the back-left wheel is off the ground, StartStatsStoring adds air time, estimates
 * jump length from speed and height from the Y at takeoff, and raises the records. On landing,
 * Save writes the larger ones to PlayerPrefs.
 */
using UnityEngine;

public class PlayerStats : MonoBehaviour {

  private PlayerCar_Script carScript;
	private CollisionScript collisionScript;
	private int currStunt;

  private int stuntCount;
  public static int highestJump;
  public static int longestJump;
  public static int longestJumpLevel;
  public static int highestJumpLevel;
  public WheelCollider backLeftWheelCollider;
  private bool save;
  private float currentTime;
  private float tempLong;
  private float tempHeight;
  private float tempY;
  public struct GiveCoin{
    public static int coins;
    public static int lvlCoins;
  }
  public struct Flips{
    public static int flips;
    public static int lvlFlips;
  }
  public float rotateStrength = 1.5f;
  private bool storeYposition = true;
  private float v;
  private float s;
  private float t;
  private float h;
  void Awake(){
    carScript = GetComponent<PlayerCar_Script> ();
    GiveCoin.lvlCoins = 0;
    Flips.lvlFlips = 0;
    PlayerPrefs.SetInt ("LevelFlips", 0);
    PlayerPrefs.SetInt ("LevelCoins", 0);
    PlayerPrefs.SetInt ("HighestInLevel", 0);
    PlayerPrefs.SetInt ("LongestInLevel", 0);
    highestJump = PlayerPrefs.GetInt ("HighestJump");
    longestJump = PlayerPrefs.GetInt ("LongestJump");
    highestJumpLevel = PlayerPrefs.GetInt ("LevelHeight");
    longestJumpLevel = PlayerPrefs.GetInt ("LevelLength");
    GiveCoin.coins  = PlayerPrefs.GetInt ("SavedCoins");
    GetComponent<AudioSource>().mute = true;
  }

	// upadet
	void Update () {
    // The audio source is muted in Awake and unmuted once the level has run for over 0.1 seconds.
    if (Time.timeSinceLevelLoad > 0.1f) {
      GetComponent<AudioSource>().mute = false;
    }
	StartStatsStoring ();
  }


  /// <summary>
  /// Records are ints, so the float is truncated: a height of 4.6 against a record of 2 stores 4.
  /// </summary>
  private void StoreStats() {
    tempLong = s;
    if (tempHeight > highestJump) {
      highestJump = (int)(tempHeight);
    }
    if (tempLong > longestJump) {
      longestJump = (int)(tempLong);
    }
    if (tempHeight > highestJumpLevel) {
      highestJumpLevel = (int)(tempHeight);
    }
    if (tempLong > longestJumpLevel) {
      longestJumpLevel = (int)(tempLong);
    }
  }
  /// <summary>
  /// Each pref is written only when the new record is larger, so stored values never drop here.
  /// </summary>
  private void Save(){
    if (highestJump > PlayerPrefs.GetInt ("HighestJump")) {
      PlayerPrefs.SetInt ("HighestJump", highestJump);
    }
    if (longestJump > PlayerPrefs.GetInt ("LongestJump")) {
      PlayerPrefs.SetInt ("LongestJump", longestJump);
    }
    if (longestJumpLevel > PlayerPrefs.GetInt ("LongestInLevel")) {
      PlayerPrefs.SetInt ("LongestInLevel", longestJumpLevel);
    }
    if (highestJumpLevel > PlayerPrefs.GetInt ("HighestInLevel")) {
      PlayerPrefs.SetInt ("HighestInLevel", highestJumpLevel);
    }
  }
  private void JumpDistance() {
    v = carScript.currentSpeed;
    t = currentTime;
    // A speed of 50 for 0.4 seconds airborne gives 50 * 0.4 / 10 = 2.
    s = (v * t)/10;
  }
  private void HeightDistance(){
    tempHeight = (transform.position.y - tempY);
  }

  private void StartStatsStoring() {
    if (!backLeftWheelCollider.isGrounded) {
      currentTime += Time.deltaTime;
      JumpDistance ();
      HeightDistance ();
      StoreStats ();
      storeYposition = false;
      save = true;
    } else {
      storeYposition = true;
      currentTime = 0;
    }
    // Save runs once, on the first grounded frame after a jump, and then the flag is cleared.
    if (save) {
      if (backLeftWheelCollider.isGrounded) {
        Save ();
        save = false;
      }
    }
    if (storeYposition) {
      // Only grounded frames update tempY, so height is measured from the last Y before takeoff.
      tempY = transform.position.y;
    }
  }
	private void Stunt(){
		// These counters are locals reset on each call, so the printed airTotal is 0 or 1.
		int airFrames = 0;
		int airTotal = 0;
		if (!carScript.backLeftWheel.isGrounded && !carScript.backRightWheel.isGrounded && !carScript.frontLeftWheel.isGrounded && !carScript.frontRightWheel.isGrounded) {
			airFrames++;
			airTotal += airFrames;
		}
		print (airTotal);
	}
		
}
