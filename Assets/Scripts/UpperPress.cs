/*
 * Drives a press in an endless cycle. It moves down to the down limit, waits delay seconds, rises
 * to the up limit, then goes down again. Each travel plays its own clip.
 */
using UnityEngine;
using System.Collections;

public class UpperPress : MonoBehaviour {
	
	public float speed=1;
	public float down=0;
	public float up=0;
	public float delay;
	
	public AudioClip close;
	public AudioClip open;
	
	private bool stop;
	
	private bool goUp;
	private bool goDown;
	
	private AudioSource source;
	// Use this for initialization
	
		
	void Start () {
		goDown=true;
		stop=false;
	}
	
	// Update is called once per frame
	
	void Update () {
	
	if(!stop&&goDown==true)
		{
			Downwards(down);
		}
	
	if(stop&&goUp==true)
	{
		Upwards(up);
	}
	
		
	}
	
	 void Upwards (float maxUp) {
		// Motion runs along local z, while the limits test localPosition.y. The object's
		// orientation decides how the two relate.
		transform.Translate(0,0,speed*Time.deltaTime);
		if(!audio.isPlaying)
		{
			audio.clip=open;
			audio.Play();
		}
		if(transform.localPosition.y>=maxUp)
		{
			stop=false;
			goDown=true;
			goUp=false;
			audio.Stop();
		}
	}
	
	 void Downwards (float maxDown) {
		transform.Translate(0,0,-speed*Time.deltaTime);
		if(!audio.isPlaying)
		{
			audio.clip=close;
			audio.Play();
		}
		if(transform.localPosition.y<=maxDown)
		{
			stop=true;
			audio.Stop();
			StartCoroutine("Wait");
			
		}
				
	}
	
	/// <summary>
	/// Until this resumes, stop is true and goUp is false, so Update moves nothing.
	/// </summary>
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(delay);
		goUp=true;
		goDown=false;
	}
	
	
}
