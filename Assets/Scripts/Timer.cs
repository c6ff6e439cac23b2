using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour {
	private GUI_Elements guiScript;
	public GUIText secondsText;
	public GUIText mSecondsText;
	public float startTime = 60.0f;//Timer
	private bool startTimer;
	private float currTime;
	private int seconds;
	private int mSeconds;
	
	void Awake(){
		// Formats startTime with ToString, then parses it as an int. This works for whole numbers
		// like 60.
		seconds = Seconds(startTime.ToString());//convert to seconds
		mSeconds = MilliSeconds("00");//convert to milliseconds
		PlayerPrefs.SetInt("TimeBonus",0);
	}
	void Start () {
		currTime = startTime;
		guiScript = GetComponent<GUI_Elements>();
		guiScript.gameOver.enabled = false;
	}
	void Update () {
		// Once started, the timer keeps counting. startTimer is never set back to false.
		if (MobileControl.CanTouch.canTouch || Input.GetKeyDown(KeyCode.W))//sets the timer counting
			startTimer = true;
		CountDown(startTimer);
	}
	//timer countdown
	private void CountDown(bool startTimer){
		if(startTimer){
			currTime -= Time.deltaTime;
			SplitTime();
			// Every frame at or below zero starts another RestartLevel coroutine until the scene
			// reloads.
			if(currTime <= 0){
                guiScript.gameOver.enabled = true;
				StartCoroutine(RestartLevel(2));
			}
		}
	}
	//Convert to seconds
	private int Seconds(string number){
		int second = int.Parse(number);
		string leadingZero = string.Empty;
		if(second < 10)
        {
            secondsText.color = Flash(Color.red, 1f);
            leadingZero = "0";
        }
		secondsText.text = leadingZero + second;
		return second;
	}
	//convert to millisecond
	private int MilliSeconds(string number){
		int mSecond = int.Parse(number);
		string digits = number;
		digits += "00";
		// Pads with zeros, then keeps two digits. Example: "5" becomes "500", shown as "50", and
		// "05" stays "05".
		digits = digits.Substring(0,2);
		mSecondsText.text = digits;
		
		return mSecond;
	} 
	//split the time
	void SplitTime(){
		// Always written with a '.' and at least one decimal, whatever the locale: 3 gives "3.0".
		string[] splitTime = currTime.ToString("0.0######", System.Globalization.CultureInfo.InvariantCulture).Split('.');
		seconds = Seconds(splitTime[0]);
		mSeconds = MilliSeconds(splitTime[1]);
		if(currTime <= 0){
			seconds = Seconds("00");
			mSeconds = MilliSeconds("00");
		}
	}
	//get the time
	public float GetTime(){
		
		return currTime;
	}
	//restart the current level
	IEnumerator RestartLevel (float delay){
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(Application.loadedLevel);
	}
	
	private Color Flash(Color color, float speed)
	{
		speed = Time.time * speed * 2f * Mathf.PI;
		speed = Mathf.Cos(speed) * 0.5f + 0.5f;
	    color.a = speed;
		return color;
	}
	
	public void BestTime(float currentTime)
	{
        // The bonus is 10 coins per whole second left. Example: 12.7 s gives 120.
        PlayerPrefs.SetInt("TimeBonus", ((int)currentTime)*10);
        //which level has been played
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel");
        //get data from chosen levels 
        float bestTime = PlayerPrefs.GetFloat("BestTime_" + currentLevel);
        int timeBonus = PlayerPrefs.GetInt("TimeBonus");
        PlayerPrefs.SetFloat("LevelTime", startTime - currentTime);
        // The elapsed time, startTime - currentTime, is stored when time is left and it is the
        // level's first or a shorter one than the stored best time.
        if (currentTime > 0 && (!PlayerPrefs.HasKey("BestTime_" + currentLevel) || startTime - currentTime < bestTime))
        {
            PlayerPrefs.SetFloat("BestTime_" + currentLevel, (startTime - currentTime));
        }
        PlayerStats.GiveCoin.lvlCoins += timeBonus;
	}
}
