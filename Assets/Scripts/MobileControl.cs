using UnityEngine;
using System.Collections;

/// <summary>
/// Reads the control layout chosen in PlayerPrefs each frame and turns touches or tilt into the
/// throttle and steer inputs of the player car's script.
/// </summary>
public class MobileControl : MonoBehaviour {

  private GUI_Elements guiScript;

  public PlayerCar_Script carScript;

  /// <summary>
  /// Static flag shared across scenes; Awake clears it and any press on the gas pedal sets it
  /// again.
  /// </summary>
  public static class CanTouch{

    public static bool canTouch;
  }

  //Slider for the joystick layoute
  public float slider;

  //Is the layoute set to joysitck
  private bool joyStick;

  //Refernce to the players car
  private GameObject car;

  //Scalling
  private float nativeWidth = 800;
  private float nativeHeight = 480;

  void Awake(){
    // Reset here so input is blocked until the player first holds the gas pedal.
    CanTouch.canTouch = false;
    // The car is found a moment after Awake, so carScript stays null for the first frames and
    // Update waits for it.
    StartCoroutine ("Wait");
  }
  void Start () {
    //If the player is playing on a phone set the gui script; the desktop drives by keyboard through PauseMenu
    if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor &&
        Application.platform != RuntimePlatform.WindowsWebPlayer && Application.platform != RuntimePlatform.OSXWebPlayer) {
      guiScript= GetComponent<GUI_Elements> ();
    }
  }

  void Update(){
    if (carScript == null)
      return;
    // Only the first layout flag equal to 1 is used, in the order Touch, TouchLeft, Accelerate,
    // JoyStick.
    if (PlayerPrefs.GetInt ("Touch") == 1) {
      TouchMovement ();
    } else if (PlayerPrefs.GetInt ("TouchLeft") == 1) {
      TouchMovementLeft ();
    } else if (PlayerPrefs.GetInt ("Accelerate")==1) {
      Acceleration ();
    } else if (PlayerPrefs.GetInt ("JoyStick")==1) {
      // The joystick layout runs from OnGUI, because GUI.HorizontalSlider can only be called
      // there.
      joyStick = true;
    }

  }

  /// <summary>
  /// Tilt layout: steering comes from the accelerometer, and only the gas and brake pedals take
  /// touches.
  /// </summary>
  public void Acceleration(){
    //Turn off current touch layout, this will just help in moving objects / repositioning
    guiScript.left.enabled = false;
    guiScript.left_on.enabled = false;
    guiScript.right.enabled = false;
    guiScript.right_on.enabled = false;

    //Move the gas pedal to where the right button was
    guiScript.gasPedal.transform.position = guiScript.right.transform.position;
    guiScript.gasPedal_on.transform.position = guiScript.right_on.transform.position;

    //Chck to see if the player if moving with a smart phone and store info
    carScript.steerInputTouch = Input.acceleration.x * 2.5f;

    //check if the player is touching / holding the touch gui elemement / gas pedal
    foreach (Touch tch in Input.touches){
      // && binds tighter than ||, so a touch on the lit pedal counts in any phase, while a touch
      // on the unlit pedal counts only while it is held still.
      if(tch.phase==TouchPhase.Stationary && guiScript.gasPedal.HitTest(tch.position) || guiScript.gasPedal_on.HitTest(tch.position)){
				CanTouch.canTouch = true;
        carScript.motorInputTouch = 1;
        guiScript.gasPedal.enabled = false;
        guiScript.gasPedal_on.enabled = true;
      }
      // Any touch that ends releases the throttle, even a touch that was never on the pedal.
      if(tch.phase==TouchPhase.Ended){
        carScript.motorInputTouch = 0;
        guiScript.gasPedal.enabled = true;
        guiScript.gasPedal_on.enabled = false;
      }
      if(tch.phase==TouchPhase.Stationary && guiScript.brakePedal.HitTest(tch.position) || guiScript.brakePedal_on.HitTest(tch.position)){
        carScript.motorInputTouch = -1;
        guiScript.brakePedal.enabled = false;
        guiScript.brakePedal_on.enabled = true;
      }
      if(tch.phase==TouchPhase.Ended){
        carScript.motorInputTouch = 0;
        guiScript.brakePedal.enabled = true;
        guiScript.brakePedal_on.enabled = false;
      }
    }


  }

  /// <summary>
  /// Standard layout: gas, brake, left and right are all separate on-screen buttons.
  /// </summary>
  public void TouchMovement(){
    //Check to see if the player is touching the screen
    foreach (Touch tch in Input.touches){
      //Check to see if the player is touching the gas pedal gui element
      if(tch.phase==TouchPhase.Stationary && guiScript.gasPedal.HitTest(tch.position) || guiScript.gasPedal_on.HitTest(tch.position)){
				CanTouch.canTouch = true;
        carScript.motorInputTouch = 1;
        guiScript.gasPedal.enabled = false;
        guiScript.gasPedal_on.enabled = true;
      }
      if(tch.phase==TouchPhase.Ended){
        carScript.motorInputTouch = 0;
        guiScript.gasPedal.enabled = true;
        guiScript.gasPedal_on.enabled = false;
      }
      if(tch.phase==TouchPhase.Stationary && guiScript.brakePedal.HitTest(tch.position) || guiScript.brakePedal_on.HitTest(tch.position)){
        carScript.motorInputTouch = -1;
        guiScript.brakePedal.enabled = false;
        guiScript.brakePedal_on.enabled = true;
      }
      if(tch.phase==TouchPhase.Ended){
        carScript.motorInputTouch = 0;
        guiScript.brakePedal.enabled = true;
        guiScript.brakePedal_on.enabled = false;
      }
      //The drive left movement touch element
      if(guiScript.left.HitTest(tch.position) || guiScript.left_on.HitTest(tch.position)){
        //Turn the cars tirns to the left
        carScript.steerInputTouch = -1;
        guiScript.left.enabled = false;
        guiScript.left_on.enabled = true;
      }
      if(tch.phase==TouchPhase.Ended){
        carScript.steerInputTouch=0;
        guiScript.left.enabled = true;
        guiScript.left_on.enabled = false;
      }
      //the drive right touch gui element
      if(guiScript.right.HitTest(tch.position) || guiScript.right_on.HitTest(tch.position)){
        //Turn the car to the right
        carScript.steerInputTouch = 1;
        guiScript.right.enabled = false;
        guiScript.right_on.enabled = true;
      }
      if(tch.phase==TouchPhase.Ended){
        carScript.steerInputTouch=0;
        guiScript.right.enabled = true;
        guiScript.right_on.enabled = false;
      }
    }
  }

	/// <summary>
	/// Same handling as TouchMovement, but the buttons are moved every frame to fixed positions in
	/// viewport units, from 0 to 1 across the screen.
	/// </summary>
	public void TouchMovementLeft(){
    //Set the current touch layout to the right corner of the screen
    guiScript.gasPedal.transform.localPosition  = new Vector3 (0.900f, 0.755f,0);
    guiScript.gasPedal_on.transform.localPosition = new Vector3 (0.900f, 0.755f,0);
    guiScript.brakePedal.transform.localPosition = new Vector3 (0.750f, 0.755f,0);
    guiScript.brakePedal_on.transform.localPosition = new Vector3 (0.750f, 0.755f, 0);

    guiScript.left.transform.localPosition = new Vector3 (0.100f, 0.755f, 0);
    guiScript.left_on.transform.localPosition = new Vector3(0.100f, 0.755f, 0);

    guiScript.right.transform.localPosition = new Vector3 (0.225f, 0.755f, 0);
    guiScript.right_on.transform.localPosition = new Vector3 (0.225f, 0.755f, 0);
    //Check to see if the player is touching the screen
    foreach (Touch tch in Input.touches){
      //Check to see if the player is touching the gas pedal gui element
      if(tch.phase==TouchPhase.Stationary && guiScript.gasPedal.HitTest(tch.position) || guiScript.gasPedal_on.HitTest(tch.position)){
				CanTouch.canTouch = true;
        carScript.motorInputTouch = 1;
        guiScript.gasPedal.enabled = false;
        guiScript.gasPedal_on.enabled = true;
      }
      if(tch.phase==TouchPhase.Ended){
        carScript.motorInputTouch = 0;
        guiScript.gasPedal.enabled = true;
        guiScript.gasPedal_on.enabled = false;
      }
      if(tch.phase==TouchPhase.Stationary && guiScript.brakePedal.HitTest(tch.position) || guiScript.brakePedal_on.HitTest(tch.position)){
        carScript.motorInputTouch = -1;
        guiScript.brakePedal.enabled = false;
        guiScript.brakePedal_on.enabled = true;
      }
      if(tch.phase==TouchPhase.Ended){
        carScript.motorInputTouch = 0;
        guiScript.brakePedal.enabled = true;
        guiScript.brakePedal_on.enabled = false;
      }
      //The drive left movement touch element
      if(guiScript.left.HitTest(tch.position) || guiScript.left_on.HitTest(tch.position)){
        //Turn the cars tirns to the left
        carScript.steerInputTouch = -1;
        guiScript.left.enabled = false;
        guiScript.left_on.enabled = true;
      }
      if(tch.phase==TouchPhase.Ended){
        carScript.steerInputTouch=0;
        guiScript.left.enabled = true;
        guiScript.left_on.enabled = false;
      }
      //the drive right touch gui element
      if(guiScript.right.HitTest(tch.position) || guiScript.right_on.HitTest(tch.position)){
        //Turn the car to the right
        carScript.steerInputTouch = 1;
        guiScript.right.enabled = false;
        guiScript.right_on.enabled = true;
      }
      if(tch.phase==TouchPhase.Ended){
        carScript.steerInputTouch=0;
        guiScript.right.enabled = true;
        guiScript.right_on.enabled = false;
      }
    }
	}

  /// <summary>
  /// A touch must be present for the slider to be drawn and read, so the steering value only
  /// changes while a finger is down.
  /// </summary>
  public void JoyStick(){
    //Turn off current layout
    guiScript.left.enabled = false;
    guiScript.left_on.enabled = false;
    guiScript.right.enabled = false;
    guiScript.right_on.enabled = false;
    //get slider input
    foreach (Touch tch in Input.touches) {
      // The slider rectangle is authored for an 800x480 screen and scaled up to the real screen
      // size.
      slider = GUI.HorizontalSlider (ResizeGUI (new Rect (570, 415, 210, 30)), slider, -1.0f, 1.0f);
      carScript.steerInputTouch = slider;

      if (tch.phase == TouchPhase.Stationary && guiScript.gasPedal.HitTest (tch.position) || guiScript.gasPedal_on.HitTest (tch.position)) {
        CanTouch.canTouch = true;
        carScript.motorInputTouch = 1;
        guiScript.gasPedal.enabled = false;
        guiScript.gasPedal_on.enabled = true;
      }
      if (tch.phase == TouchPhase.Ended) {
        carScript.motorInputTouch = 0;
        guiScript.gasPedal.enabled = true;
        guiScript.gasPedal_on.enabled = false;
      }
      if (tch.phase == TouchPhase.Stationary && guiScript.brakePedal.HitTest (tch.position) || guiScript.brakePedal_on.HitTest (tch.position)) {
        carScript.motorInputTouch = -1;
        guiScript.brakePedal.enabled = false;
        guiScript.brakePedal_on.enabled = true;
      }
      if (tch.phase == TouchPhase.Ended) {
        carScript.motorInputTouch = 0;
        guiScript.brakePedal.enabled = true;
        guiScript.brakePedal_on.enabled = false;
      }
    }
  }
  //Uuse keyboard driving controls. NOT FOR MOBILE DEVICES, CAN BE USED FOR TESTING
  public void Keyboard(){
    carScript.steerInputTouch = Input.GetAxis ("Horizontal");
    carScript.motorInputTouch = Input.GetAxis ("Vertical");
  }

  void OnGUI(){
    if (joyStick) {
      JoyStick ();
    }
  }

  /// <summary>
  /// Waits so the car spawned by CarLoad in Awake exists before it is looked up by its "Car" tag.
  /// </summary>
  IEnumerator Wait(){
    yield return new WaitForSeconds (0.001f);
    //Set the reference to player car
    car = GameObject.FindGameObjectWithTag ("Car");
    carScript = car.GetComponent<PlayerCar_Script> ();
  }
  //This method is used to delay the method that allows playerto drive. Prevousely used for go script
  IEnumerator WaitForTouch(float delay){
    yield return new WaitForSeconds (delay);
    CanTouch.canTouch = true;
  }
  //Scaller for mobile device
  private Rect ResizeGUI(Rect _rect)
  {
    float FinalWidth = (_rect.width / nativeWidth) * (Screen.width);
    float RatioHeight = _rect.height / nativeHeight;
    float FinalHeight = RatioHeight * (Screen.height);
    float FinalX = (_rect.x / nativeWidth) * (Screen.width);
    float FinalY = (_rect.y / nativeHeight) * (Screen.height);
    return new Rect (FinalX, FinalY, FinalWidth, FinalHeight);

  }
}
