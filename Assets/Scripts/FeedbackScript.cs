/*
 * Shows a green "Level N" banner, N being the loaded scene index, on a GUIText it creates in
 * Awake; the Wait coroutine clears showText after waitTime seconds and Update then hides the text.
 */
using UnityEngine;
using System.Collections;

public class FeedbackScript : MonoBehaviour {
	private CollisionScript carCollision;
	private Font font;
	private GameObject textObject;
	private GUIText userNotification;
	public bool showText = true;
	private float waitTime = 2f;
	
	void Awake(){
		textObject = new GameObject("Level Information");
		userNotification = (GUIText)textObject.AddComponent(typeof(GUIText));
		font = Resources.Load("Fonts/DS-DIGI") as Font;
		userNotification.alignment = TextAlignment.Center;
    	userNotification.anchor = TextAnchor.MiddleCenter;
		// GUIText positions are in viewport units, so 0.5, 0.7 centres the text horizontally, 70%
		// up the screen.
		userNotification.transform.position = new Vector3(0.5f, 0.7f, 0f);
		userNotification.font = font;
		userNotification.fontSize = 30;
		waitTime = 2f;
		if (showText){
			StartCoroutine("Wait");
			userNotification.color = Color.green;
			userNotification.text = "Level " + Application.loadedLevel;
		}
	}
	
	void Update(){
		if(!showText)
		{
			userNotification.enabled = false;
		}
	}
	
	IEnumerator Wait() {
		yield return new WaitForSeconds(waitTime);
		showText = false;
	}
}
