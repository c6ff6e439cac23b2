using UnityEngine;

/// <summary>
/// Front-wheel drive car that picks its gear from engine RPM, brakes when the input opposes the
/// motion, and sets the engine pitch from RPM.
/// </summary>
public class PlayerCar_Script : MonoBehaviour {
  public WheelCollider frontLeftWheel;
  public WheelCollider frontRightWheel;
  public WheelCollider backLeftWheel;
  public WheelCollider backRightWheel;

  //Array of the car gear ratios
  public float[] gearRatio;
  public int currentGear;
  public float engineTorque;
  public float maxEngineRPM;
  public float minEngineRPM;
  public float maxBreakeTorque;
  public float engineRPM;
  public float currentSpeed;
  public float carSteerSpecification;
  public Transform centerOfMass;
  //Input for controlling player steering
  public float inputHorizontal;
  //Input for player motion
  public float inputVertical;
  //Input for throttle
  public float motorInputTouch;
  //The input for steering
  public float steerInputTouch;
  //How much the player is allowed to turn the wheel
  private int steering;
  private float maxSpeed = 180f;
  public float mass_center = 0.025f;
  private float maxBackwardSpeed = 35f;
  public bool isBreaking;


  void Awake () {
    // A lower centre of mass makes the car less likely to roll over.
    GetComponent<Rigidbody>().centerOfMass = new Vector3 (0, -1, 0);
    GetComponent<Rigidbody>().velocity = new Vector3 (0.1f, 0.1f, 0.1f);
    //Get how much player is allowed to turn the wheel
    steering = PlayerPrefs.GetInt ("Steering");
    //Get the engne sound
    GetComponent<AudioSource>().Play ();

  }

  void Update () {
    //Check if the player is playing in the editor
    if (Application.platform == RuntimePlatform.WindowsEditor) {
      //Store the player input
      inputHorizontal = Input.GetAxis ("Horizontal");
      inputVertical = Input.GetAxis ("Vertical");
      motorInputTouch = inputVertical;
      steerInputTouch = inputHorizontal;
    }
    //Get the current speed of the car
    currentSpeed = 2 * Mathf.PI * frontLeftWheel.radius * frontLeftWheel.rpm / 60;
    currentSpeed = Mathf.Round (currentSpeed);
    //Set the car center of mass
    CenterOfMass ();

    // Drag grows with speed; for example, 20 m/s gives a drag of 0.1.
    GetComponent<Rigidbody>().drag = GetComponent<Rigidbody>().velocity.magnitude / 200;
    // Indexes gearRatio, so currentGear must stay inside the array and the array must not be
    // empty.
    engineRPM = ((frontLeftWheel.rpm + frontRightWheel.rpm) / 2) * gearRatio[currentGear];
    //Changes the cars gears and car sound
    ShiftGears ();
    EngineSound ();
    Velocity ();
  }
  //This method controls the cars movement
  private void Velocity(){
    //Check if the car is trying to change directions, ex backing up while going forward / used to cause the car to stop
    if (currentSpeed > 0 && (motorInputTouch < 0) || currentSpeed < 0 && motorInputTouch > 0) {
      isBreaking = true;
    } else {
      isBreaking = false;
      frontLeftWheel.brakeTorque = 0;
      frontRightWheel.brakeTorque = 0;
    }
    //Check if car is accelerating
    if (!isBreaking) {
      //Checks and sees if the car current speed is less then max speed. Max Speed is how fast the player is allowed to drive
      if (currentSpeed < maxSpeed && currentSpeed > maxBackwardSpeed*-1) {
        //Gives the wheel torque and adds gear ratio
        frontLeftWheel.motorTorque = (engineTorque / gearRatio [currentGear]) * motorInputTouch;
        frontRightWheel.motorTorque = (engineTorque / gearRatio [currentGear]) * motorInputTouch;
      } else {
        frontLeftWheel.motorTorque = 0;
        frontRightWheel.motorTorque = 0;
      }
    } else {
      if (isBreaking) {
        //checks to see if the car is breaking, and stores info
        frontLeftWheel.brakeTorque = maxBreakeTorque;
        frontRightWheel.brakeTorque = maxBreakeTorque;
        frontLeftWheel.motorTorque = 0;
        frontRightWheel.motorTorque = 0;
      }
    }

    //Gives steering to front wheels. How much the steering wheels are allowed to rotate, amount of steering the player is doing and how fast the player is driving / once the player goes faster the less the player can turn
    frontLeftWheel.steerAngle = (steering * steerInputTouch) * carSteerSpecification / Mathf.Clamp (GetComponent<Rigidbody>().velocity.magnitude / 15, 1, 20);
    frontRightWheel.steerAngle = (steering * steerInputTouch) * carSteerSpecification / Mathf.Clamp (GetComponent<Rigidbody>().velocity.magnitude / 15, 1, 20);

  }

  ///Set the center of mass for physics
  private void CenterOfMass(){
    // For example, 7 m/s gives 0.3 + 0.2 = 0.5.
    mass_center = Mathf.Clamp (0.3f + GetComponent<Rigidbody>().velocity.magnitude / 35, 0.020f, 1f);
    //Sets the center of mass vector to the clamped vector
    Vector3 temp = GetComponent<Rigidbody>().centerOfMass;
    temp.y = -mass_center;
    GetComponent<Rigidbody>().centerOfMass = temp;
  }
  //CHecks to see if player has reacheed maximum engine Rpm
  private void ShiftGears(){
    //Get reference to current gear
    int appropriateGear = currentGear;
    //If the player has reached the max engine Rpm
    if (engineRPM >= maxEngineRPM) {
      //Check to see if the previous gear is less then the engine Rpm
      for (int i = 0; i < gearRatio.Length; i++) {
        //If it is use this gear instead of the current one
        if (backLeftWheel.rpm * gearRatio [i] < maxEngineRPM) {
          appropriateGear = i;
          break;
        }
      }
      //Set the current gear to the declared gear
      currentGear = appropriateGear;
    }
    //If the player has not reached the max engine RPM
    if (engineRPM <= minEngineRPM) {
      //Set the gear to the current gear
      appropriateGear = currentGear;
      //Check the rest of the gears and see if there is not a more appropirate gear than the first one
      for (int j = gearRatio.Length - 1; j >= 0; j--) {
        //If it is then use that gear instead
        if (backRightWheel.rpm * gearRatio [j] > minEngineRPM) {
          appropriateGear = j;
          break;
        }
      }
      //Set the current gear to the discovered gear
      currentGear = appropriateGear;
    }
  }
  //Changes the pitch of the engine sound based on current Rpm
  private void EngineSound(){
    // Pitch is 0.75 at idle and capped at 2. For example, half of max RPM gives 1.25.
    GetComponent<AudioSource>().pitch = Mathf.Abs (engineRPM / maxEngineRPM) + 0.75f;
    if (GetComponent<AudioSource>().pitch > 2) {
      GetComponent<AudioSource>().pitch = 2;
    }
  }
}
