using UnityEngine;
using System.Collections;

/// <summary>
/// Cycle: starts moving down, stops at localPosition.y down, waits delay seconds, rises to up, then
/// descends again.
/// </summary>
public class Stamper : MonoBehaviour {
	
	public float speed=1;
	public float down=0;
	public float up=0;
	public float delay;
	
	public AudioClip close;
	public AudioClip open;
	
	private bool stop;
	
	private bool goUp;
	private bool goDown;
	
	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {
		// Downward phase first, unlike LowerPress which begins by rising.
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
		transform.Translate(0,speed*Time.deltaTime,0);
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
		transform.Translate(0,-speed*Time.deltaTime,0);
		if(!audio.isPlaying)
		{
			audio.clip=close;
			audio.Play();
		}
		if(transform.localPosition.y<=maxDown)
		{
			stop=true;
			audio.Stop();
			// While waiting, stop is true and goUp false, so Update moves nothing until the
			// coroutine finishes.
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
