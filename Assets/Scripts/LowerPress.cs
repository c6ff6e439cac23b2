using UnityEngine;
using System.Collections;

/// <summary>
/// Cycle: rises until localPosition.y reaches maxUp, then lowers to maxDown, then waits delay
/// seconds before rising again.
/// </summary>
public class LowerPress : MonoBehaviour {
	
	public float speed=0;
	public float maxUp=0;
	public float maxDown=0;
	public float delay;
	
	public AudioClip close;
	public AudioClip open;
	
	private bool stop;
	
	private bool goUp;
	private bool goDown;
	
	void Start()
	{
		// Starting with stop and goUp true means the first phase is the upward one.
		goUp=true;
		stop=true;
		
	}
	
	// Update is called once per frame
	
	void Update () {
	
	if(!stop&&goDown==true)
		{
			Downwards(maxDown);
		}
	
	if(stop&&goUp==true)
	{
		Upwards(maxUp);
	}
	
		
	}
	
	
	
	 void Upwards (float maxUp) {
		// Moves along local Z while the end check reads localPosition.y, so the parent's rotation
		// decides when the limit is reached.
		transform.Translate(0,0,-speed*Time.deltaTime);
		// The clip starts once per travel, and again only if it ends first; Stop ends it at the limit.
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
		transform.Translate(0,0,speed*Time.deltaTime);
		if(!audio.isPlaying)
		{
			audio.clip=close;
			audio.Play();
		}
		if(transform.localPosition.y<=maxDown)
		{
			stop=true;
			audio.Stop();
			// The coroutine clears goDown only after the delay; stop is true meanwhile, so neither
			// branch runs.
			StartCoroutine("Wait");
			
		}
				
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(delay);
		goUp=true;
		goDown=false;
	}
	
	
}
