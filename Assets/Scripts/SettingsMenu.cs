/*
 * Runs a settings screen with three tabs, controls, graphics and sound, picked by toolbarIndex.
 * Update reads touches, plus the mouse and Escape on Windows and web players, to switch tab, step
 * the control scheme, change steering strength or leave the screen. OnGUI then draws the chosen
 * tab, clamps and applies the values and writes them to PlayerPrefs. Leaving hides menus[1], shows
 * menus[0] of the MenuHandler on GameMaster and stores SettingsDone as 1, so the settings screen
 * is not shown first again.
 */
using UnityEngine;

public class SettingsMenu : MonoBehaviour {
	/// <summary>
	/// Static, so other scripts can read the mute choice; Awake reloads it from the "Sound Mute"
	/// pref.
	/// </summary>
	public static bool muted = false;
	private MenuHandler menuHandler;
	public GUITexture header_controls;
	public GUITexture header_graphics;
	public GUITexture header_sound;
	/// <summary>
	/// 0 is the controls tab, 1 graphics and 2 sound; the input methods set it and OnGUI draws that
	/// tab.
	/// </summary>
	private int toolbarIndex;
	public GUITexture back;
	public GUITexture controlImage;
	public GUITexture arrowRight;
	public GUITexture arrowLeft;
	public GUITexture plus;
	public GUITexture minus;
	public GUIText steerStrengthNrTxt;
	public GUIText steerStrengthTxt;
	public GUIText lowQuality;
	public GUIText control;
	
	/// <summary>
	/// Idle and pressed images: 0 to 3 arrows, 4 to 9 tab headers in idle and active pairs, 10 and
	/// 11 back, 12 to 15 plus and minus.
	/// </summary>
	public Texture2D[] textures;
	public Texture2D[] ctrlTextures;
	
	/// <summary>
	/// Set by the input methods and consumed in Update, so each press moves currCtrl by exactly
	/// one.
	/// </summary>
	private bool right;
	private bool left;
	
	private int currCtrl;
	private int currQuality;
	
	private bool low;//GUI check boxes
	private bool high;
	private bool ultra;
	public static bool vibration;
	
	/// <summary>
	/// Static, so the value is shared by all instances; Awake reloads it from the "Steering" pref.
	/// </summary>
	private static int steerStrength;
	
	/// <summary>
	/// The design resolution that GUI rects are written in.
	/// </summary>
	private float nativeWidth = 800f;
	private float nativeHeight = 480f;
	/// <summary>
	/// Scales a rect from the 800x480 layout to the screen; on 1600x960, Rect(300, 380, 130, 30)
	/// becomes (600, 760, 260, 60).
	/// </summary>
	private Rect ResizeGUI (Rect _rect) {
		float rectWidth = (_rect.width / nativeWidth) * Screen.width;
		float rectHeight = (_rect.height / nativeHeight) * Screen.height;
		float rectX = (_rect.x / nativeWidth) * Screen.width;
		float rectY = (_rect.y / nativeHeight) * Screen.height;
		return new Rect (rectX, rectY, rectWidth, rectHeight);
	}	
	
	void Awake () {
		// Runs first, so the buttons have images and currCtrl reflects the saved scheme before any
		// input.
		SetTextures();
		right = false;
		left = false;
		menuHandler = GameObject.Find("GameMaster").GetComponent<MenuHandler>();
		

		
		// Defaults on first launch: steering 27 and quality level 1, which matches the Low Quality
		// box.
		if(!PlayerPrefs.HasKey ("Steering")){
    		PlayerPrefs.SetInt("Steering",27);
		}
		steerStrength = PlayerPrefs.GetInt("Steering");
		if(!PlayerPrefs.HasKey ("UnityGraphicsQuality")){
    		PlayerPrefs.SetInt("UnityGraphicsQuality",1);
		}
		currQuality = PlayerPrefs.GetInt("UnityGraphicsQuality");
		
		if(PlayerPrefs.GetInt ("Sound Mute") == 1){
			muted = true;
		}else{
			muted = false;
		}
		
		if(PlayerPrefs.GetInt ("Vibration") == 1){
			vibration = true;
		}else{
			vibration = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		// Font sizes follow screen width; an 900-pixel-wide screen gets size 30.
		skin.toggle.fontSize = Screen.width/30;
		steerStrengthNrTxt.fontSize = Screen.width/30;
		steerStrengthTxt.fontSize = Screen.width/30;
		control.fontSize = Screen.width/30;
	}
	
	// Update is called once per frame
	void Update () {
		if(PlayerPrefs.GetInt ("Sound Mute") == 1){
			AudioListener.pause = true;
		}else{
			AudioListener.pause = false;
		}
		// The back button pulses until the player has left settings once.
		if(PlayerPrefs.GetInt ("SettingsDone")== 0){
			back.color = Flash(back.color, 2f);
		}
		TouchControl();
		// Mouse input is handled after touch input on these platforms, so it can override the
		// touch result in the same frame.
		if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor ||
		   Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer){
			WindowsControl();
		}
		if(right){
			currCtrl++;
			right = false;
		}
		if(left){
			currCtrl--;
			left = false;
		}
	}
	
	private void TouchControl(){
		// Tab headers react to a touch in any phase, while back, arrows, plus and minus react only
		// when a touch begins.
		foreach(Touch touch in Input.touches) {
			if(header_controls.HitTest(touch.position)){
				toolbarIndex = 0;
				header_controls.texture = textures[5];
			}
			if(header_graphics.HitTest(touch.position)){
				toolbarIndex = 1;
				header_graphics.texture = textures[7];
			}
			if(header_sound.HitTest(touch.position)){
				toolbarIndex = 2;
				header_sound.texture = textures[9];
			}
			if(back.HitTest(touch.position) && touch.phase == TouchPhase.Began){
				audio.Play();
				back.texture = textures[11];
				menuHandler.menus[1].SetActive(false);
				menuHandler.menus[0].SetActive(true);
				PlayerPrefs.SetInt("SettingsDone", 1);
				
			}else{
				back.texture = textures[10];
			}
			
			if(arrowRight.HitTest(touch.position) && touch.phase == TouchPhase.Began){
				audio.Play();
				right = true;
				arrowRight.texture = textures[2];
			}else{
				arrowRight.texture = textures[0];
			}
			
			if(arrowLeft.HitTest(touch.position) && touch.phase == TouchPhase.Began){
				audio.Play();
				left = true;
				arrowLeft.texture = textures[3];
			}else{
				arrowLeft.texture = textures[1];
			}
				
			if(plus.HitTest(touch.position) && touch.phase == TouchPhase.Began){
				audio.Play();
				// Steering strength is saved on each press; Steering() in OnGUI then clamps it to 20..45
				// and saves the clamped value.
				steerStrength++;
				PlayerPrefs.SetInt("Steering",steerStrength);
				plus.texture = textures[12];
			}else{
				plus.texture = textures[13];
			}
			
			if(minus.HitTest(touch.position) && touch.phase == TouchPhase.Began){
				audio.Play();
				steerStrength--;
				PlayerPrefs.SetInt("Steering",steerStrength);
				minus.texture = textures[14];
			}else{
				minus.texture = textures[15];
			}
		}
	}
	
	private void WindowsControl(){
			if(header_controls.HitTest(Input.mousePosition)){
				toolbarIndex = 0;
				header_controls.texture = textures[5];
			}
			if(header_graphics.HitTest(Input.mousePosition)){
				toolbarIndex = 1;
				header_graphics.texture = textures[7];
			}
			if(header_sound.HitTest(Input.mousePosition)){
				toolbarIndex = 2;
				header_sound.texture = textures[9];
			}
			// Unlike TouchControl, these tests use the pointer position alone, with no button or
			// phase check.
			if(arrowRight.HitTest(Input.mousePosition)){
				right = true;
				arrowRight.texture = textures[2];
			}else{
				arrowRight.texture = textures[0];
			}
			if(arrowLeft.HitTest(Input.mousePosition)){
				left = true;
				arrowLeft.texture = textures[3];
			}else{
				arrowLeft.texture = textures[1];
			}
			if(Input.GetKey(KeyCode.Escape)){
				menuHandler.menus[1].SetActive(false);
				menuHandler.menus[0].SetActive(true);
				PlayerPrefs.SetInt("SettingsDone", 1);
			}
		
	}
	public GUILayout[] toolbarStyle;
	public GUISkin skin;
	/// <summary>
	/// OnGUI can run several times per frame; each tab method re-enables its own controls and
	/// disables the others' every call.
	/// </summary>
	void OnGUI () {
		GUI.skin = skin;
		if(toolbarIndex == 0){
			header_controls.texture = textures[5];
			header_graphics.texture = textures[6];
			header_sound.texture = textures[8];
			ControlSettingChoice();
			Steering();
		}
		if(toolbarIndex == 1){
			header_controls.texture = textures[4];				
			header_graphics.texture = textures[7];
			header_sound.texture = textures[8];
			Quality();
		}
		if(toolbarIndex == 2){
			header_controls.texture = textures[4];
			header_graphics.texture = textures[6];
			header_sound.texture = textures[9];
			Audio();
		}		
	}
	

	
	private void SetTextures(){
		arrowRight.texture = textures[0];
		arrowLeft.texture = textures[1];
		header_controls.texture = textures[4];				
		header_graphics.texture = textures[6];
		header_sound.texture = textures[8];
		back.texture = textures[10];
		plus.texture = textures[12];
		minus.texture = textures[14];
		// Later checks win, so if several scheme prefs are 1, Accelerate decides; with none set,
		// currCtrl keeps its default of 0.
		if(PlayerPrefs.GetInt("Touch") == 1){
			currCtrl = 0;
		}
		if(PlayerPrefs.GetInt("TouchLeft") == 1){
			currCtrl = 1;
		}
		if(PlayerPrefs.GetInt("Accelerate") == 1){
			currCtrl = 2;
		}
		controlImage.texture = ctrlTextures[currCtrl];
		
	}
	public void ControlSettingChoice(){
		arrowLeft.enabled = true;
		arrowRight.enabled = true;
		controlImage.enabled = true;
		control.enabled = true;
		steerStrengthNrTxt.enabled = true;
		steerStrengthTxt.enabled = true;
		lowQuality.enabled = false;
		plus.gameObject.SetActive(true);
		minus.gameObject.SetActive(true);
		// Wraps the index: with three control images, 3 becomes 0 and -1 becomes 2.
		if(currCtrl >= ctrlTextures.Length){
			currCtrl = 0;
		}else if(currCtrl < 0){
			currCtrl = ctrlTextures.Length-1;
		}
		controlImage.texture = ctrlTextures[currCtrl];
		// Index 0 stores Touch, 1 TouchLeft and 2 Accelerate, the reverse of SetTextures; JoyStick
		// is always written as 0.
		if(currCtrl == 0){
			SetControlPrefs(0,0,1,0);
		}    
		if(currCtrl == 1){
			SetControlPrefs(0,0,0,1);
		}
		if(currCtrl == 2){
			SetControlPrefs(1, 0, 0, 0);
		}
	}
	/// <summary>
	/// Writes all four scheme flags together so exactly the chosen one is 1.
	/// </summary>
	public static void SetControlPrefs (int Accelerate, int JoyStick, int TouchControl, int TouchControlLeft){
		PlayerPrefs.SetInt("Accelerate", Accelerate);
		PlayerPrefs.SetInt("JoyStick",JoyStick);
		PlayerPrefs.SetInt("Touch", TouchControl);
		PlayerPrefs.SetInt("TouchLeft", TouchControlLeft);
	}
	
	
	void Steering(){
		// Clamps to 20..45 and saves on every call, so a press to 46 is stored as 46 and then
		// corrected to 45.
		if(steerStrength >= 45){
			steerStrength = 45;
		}
		if(steerStrength <= 20){
			steerStrength = 20;
		}
		PlayerPrefs.SetInt("Steering",steerStrength);
		plus.enabled = true;
		minus.enabled = true;
		steerStrengthNrTxt.text = steerStrength.ToString();
	}
	void Audio(){
		arrowLeft.enabled = false;
		arrowRight.enabled = false;
		controlImage.enabled = false;
		control.enabled = false;
		steerStrengthNrTxt.enabled = false;
		steerStrengthTxt.enabled = false;
		lowQuality.enabled = false;
		plus.gameObject.SetActive(false);
		minus.gameObject.SetActive(false);
		plus.enabled = false;
		minus.enabled = false;
		// GUI.Toggle returns the new state, so clicking flips muted and the branch below stores it
		// as 1 or 0 in "Sound Mute".
		muted = GUI.Toggle(ResizeGUI(new Rect(300f, 380f, 130f, 30f)),muted, "Mute sound");
		if(muted){		
			//This should be mute
			audio.Play();
			AudioListener.pause = true;
			PlayerPrefs.SetInt("Sound Mute", 1);
		}else{
			PlayerPrefs.SetInt("Sound Mute", 0);
			AudioListener.pause = false;		
		}		
		// Saved as 1 or 0; the static field lets other scripts read the choice.
		vibration = GUI.Toggle(ResizeGUI(new Rect(300f, 180f, 130f, 30f)), vibration, "Vibration");
		if(vibration){
			PlayerPrefs.SetInt("Vibration", 1);
		}else{
			PlayerPrefs.SetInt("Vibration", 0);
		}
	}	
	void Quality(){
		arrowLeft.enabled = false;
		arrowRight.enabled = false;
		controlImage.enabled = false;
		control.enabled = false;
		steerStrengthNrTxt.enabled = false;
		steerStrengthTxt.enabled = false;
		lowQuality.enabled = true;
		plus.gameObject.SetActive(false);
		minus.gameObject.SetActive(false);
		// The boxes act as radio buttons: a later toggle that turns on overrides an earlier one
		// still on, and clicking an active box off changes no flag, so one level stays chosen.
		if(GUI.Toggle(ResizeGUI(new Rect(200f, 180f, 130f, 30f)),low, "Low Quality")){
			//This should be low quality
			low = true;
			high = false;
			ultra = false;
		}
		if(GUI.Toggle(ResizeGUI(new Rect(350f, 180f, 130f, 30f)),high, "High Quality")){
			//This should be high
			low = false;
			high = true;
			ultra = false;
		}
		if(GUI.Toggle(ResizeGUI(new Rect(500f, 180f, 130f, 30f)),ultra, "Ultra Quality")){
			low = false;
			high = false;
			ultra = true;
		}
		if(low){
			currQuality = 1;
		}
		if(high){
			currQuality = 3;
		}
		if(ultra){
			currQuality = 5;
		}
		
		// On the first draw all flags are false, so this sets the boxes from the level loaded in
		// Awake; a stored 3 checks High.
		if(currQuality == 1){
			low = true;
			high = false;
			ultra = false;
		}
		if(currQuality == 3){
			low = false;
			high = true;
			ultra = false;
		}
		if(currQuality == 5){
			low = false;
			high = false;
			ultra = true;
		}
		
		// Applied on every call while the graphics tab is open.
		QualitySettings.SetQualityLevel(currQuality);
	}
	
	/// <summary>
	/// Alpha is cos(2π·speed·t)·0.5 + 0.6, so it swings between 0.1 and 1.1 with a period of
	/// 1/speed seconds, 0.5 s for speed 2.
	/// </summary>
	private Color Flash(Color color, float speed){
		speed = Time.time * speed * 2f * Mathf.PI;
		speed = Mathf.Cos(speed) * 0.5f + 0.5f;
		color.a = speed + 0.1f;
		return color;
		
	}
	
}
