/*
 * Spawns the car prefab chosen by the saved SelectedCar index (0 to 2) at carLoadPos, then saves
 * this scene's index as CurrentLevel.
 */
using UnityEngine;

public class CarLoad : MonoBehaviour {

  public GameObject[] cars;
  public Transform carLoadPos;

  void Awake () {
    //Checks to see what car was selected, loads it
    if (PlayerPrefs.GetInt("SelectedCar") == 0) {
      // Index 0 uses local position and rotation; indexes 1 and 2 use world position with no
      // rotation.
      Instantiate (cars [0], this.carLoadPos.localPosition, this.carLoadPos.localRotation);
    } else if (PlayerPrefs.GetInt ("SelectedCar")==1) {
      Instantiate (cars [1], this.carLoadPos.position, Quaternion.identity);
    } else if(PlayerPrefs.GetInt("SelectedCar")==2){
      Instantiate (cars [2], this.carLoadPos.position, Quaternion.identity);
    }
  }
  void Start(){
    PlayerPrefs.SetInt ("CurrentLevel", Application.loadedLevel);
  }
}
