using UnityEngine;

public class Cars : MonoBehaviour {
	public int price;//what the car costs
	public int ps;//hoursepower
	/// <summary>
	/// Per its comment, used with ps to work out acceleration.
	/// </summary>
	public int weight;//how much it weights, used with the ps to calculate the acceleration
	public int maxSpeed;//max speed allowed for the car
	public string carModel;//The names of the cars, we need them to load the correct one
	// Update is called once per frame
	void Update () {
	
	}
}
