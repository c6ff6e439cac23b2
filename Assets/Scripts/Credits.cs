using UnityEngine;
using System.Collections;

/// <summary>
/// Slides each name and role in from the right, holds it, then swaps in the next entry, and returns
/// to the Garage after four entries or on Escape.
/// </summary>
public class Credits : MonoBehaviour {
	public TextMesh nameMesh, positionMesh;
	public string[] nameString, positionString;
	private bool move = true;
	private int namePosition;

	// Use this for initialization
	void Start () {
		nameMesh.renderer.material.color = Color.white; // This is for to change color of the text during the playing.
		positionMesh.renderer.material.color = Color.white;
	}
	
	// Update is called once per frame
	void Update () {
		// The mute setting is read each frame, so a change made elsewhere applies at once.
		if (PlayerPrefs.GetInt ("Sound Mute") == 1) { //Mute
			AudioListener.pause = true;
		} else {
			AudioListener.pause = false;
		}
		// The arrays need at least four entries; once the fourth has passed, namePosition is 4 and
		// the text is left as it is until Garage loads at the end of the frame.
		if (namePosition == 4 || Input.GetKeyDown (KeyCode.Escape)) { //After all names appeared, escape the credit scene and get back to the Main Menu
			Application.LoadLevel("Garage");
		}
		if (move)//Move the credits
			MoveCredits (nameMesh, positionMesh, -70);
		// The order matters: move, stop at x 0.7, recycle at x -35, then set the text for the
		// current index.
		StopCredits (nameMesh, positionMesh, 0.7f);//Stop the credits at x position
		NewCredits (nameMesh, positionMesh, -35);
		if (namePosition < 4)
			SetCredits (nameMesh, positionMesh);

	}

	private void NewCredits (TextMesh nameMesh, TextMesh positionMesh, float changePoint) {
		// Text is moved back off screen to x 100 and the index is advanced; only the name's x is
		// tested, so both meshes must move together.
		if (nameMesh.gameObject.transform.position.x <= changePoint) { // Newcredit is coming after the credit passed out of the screen
			nameMesh.gameObject.transform.position = new Vector3(100, 2, -1.5f);
			positionMesh.gameObject.transform.position = new Vector3(100, 4.5f, -1.5f);
			move = true;
			namePosition++;
			StopCoroutine("Wait");
		}
	}
	private void StopCredits (TextMesh nameMesh, TextMesh positionMesh, float stopPoint) {
		if (nameMesh.gameObject.transform.position.x <= stopPoint) { // Credits are stop at this point
			move = false;
			// Wait is started again on every frame the credit stays past the stop point.
			StartCoroutine("Wait");
			nameMesh.fontStyle = FontStyle.Normal; // After Credit stop, we are changing the FONT STYLE.
			nameMesh.gameObject.transform.Translate (new Vector3 (0, 0, 0));
			positionMesh.fontStyle = FontStyle.Normal;
			positionMesh.gameObject.transform.Translate (new Vector3 (0, 0, 0));
		}
	}
	private void MoveCredits (TextMesh nameMesh, TextMesh positionMesh, float speed) { // Credits are moving
		nameMesh.gameObject.transform.Translate (new Vector3 (speed * Time.deltaTime, 0, 0));
		nameMesh.fontStyle = FontStyle.Italic;
		positionMesh.gameObject.transform.Translate (new Vector3 (speed * Time.deltaTime, 0, 0));
		positionMesh.fontStyle = FontStyle.Italic;
	}

	private void SetCredits (TextMesh nameMesh, TextMesh positionMesh) // Credits can be change from the this script
	{
		nameMesh.text = nameString[namePosition];
		positionMesh.text = positionString[namePosition];
	}

	private IEnumerator Wait () // We can wait before the NewCredits script will appear
	{
		yield return new WaitForSeconds (2);
		// After two seconds the text gets one small nudge left, which carries it past the stop
		// point and into the recycle check.
		nameMesh.gameObject.transform.Translate (new Vector3 (-10 * Time.deltaTime, 0, 0));
		positionMesh.gameObject.transform.Translate (new Vector3 (-10 * Time.deltaTime, 0, 0));
	}
}
