/*
 * Lights the brake-light material while the tagged car's PlayerCar_Script reports braking.
 */
using UnityEngine;

public class BrakeLight : MonoBehaviour {
	
	PlayerCar_Script carScript;
	// Use this for initialization
	
	void Awake()
	{
		carScript=GameObject.FindGameObjectWithTag("Car").GetComponent<PlayerCar_Script>();
	}
	
	void Update () {
		
		foreach(Material mat in renderer.materials)
		{
			// Instanced materials carry the " (Instance)" suffix, so the name must match it
			// exactly.
			if(mat.name =="Bremslicht (Instance)")
			{
				if(carScript.isBreaking)
				{
		    		mat.shader=Shader.Find("Car/LightsEmmissive");
					mat.SetFloat("_Intensity",1);
				}
				else if(!carScript.isBreaking)
				{
					mat.SetFloat("_Intensity",0);
				}
			}
		}
	
	}
}
