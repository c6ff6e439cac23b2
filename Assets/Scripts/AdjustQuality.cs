using UnityEngine;

public class AdjustQuality : MonoBehaviour {
	private int shaderLevel;
	private int fillrate;
	private int vram;
	private int cpus;
	private float resx;
	private float resy;
	private float fillneed;
	private float[] frames;
	int qualityLevel;

	public GUIText shader;
	public GUIText fill;
	public GUIText vrm;
	public GUIText cpu;
	public GUIText fillne;
	void Start () {
		resx = Screen.width;resy = Screen.height;
		// Pixels per frame plus a fixed 153600, times 0.00003. Example: 800x480 gives
		// (384000+153600)*0.00003 = 16.128.
		fillneed = (resx*resy+153600)*0.00003f; //frames at 30 (50% safety margin)
		frames = new float[]{5,25,30,40,60};	//shouldn't go over 60, more can cause flickering

		//get information
		shaderLevel = SystemInfo.graphicsShaderLevel;
		fillrate = SystemInfo.graphicsPixelFillrate;
		vram = SystemInfo.graphicsMemorySize;
		cpus = SystemInfo.processorCount;

		//if no fillrate provided, get a semi-accurate estimate
		if (fillrate < 0){
			//graphics card
			if (shaderLevel < 10) fillrate = 500;
			else if (shaderLevel < 20) fillrate = 1300;
			else if (shaderLevel < 30) fillrate = 2000;
			else fillrate = 3000;
			//processors
			if (cpus >= 4) fillrate *= 4;
			else if (cpus >= 2) fillrate *= 2;
			else fillrate *= 1;
			//vram
			if (vram >= 512) fillrate *= 2;
			else if (vram <= 128) fillrate /= 2;	
		}
		shader.text = shaderLevel.ToString();
		fill.text = fillrate.ToString();
		vrm.text = vram.ToString();
		cpu.text = cpus.ToString();
		//determine quality settings (expandable for more levels)
		int qualityLevel = 0;
		// Raises the level while the fill rate still covers the next frame target. The 4 limit
		// keeps frames[qualityLevel+1] inside the 5-entry array. The result ranges from 0 to 4.
		for (; qualityLevel<4 && fillrate > fillneed*frames[qualityLevel+1]; ++qualityLevel){}
		fillne.text = (fillneed*frames[qualityLevel]).ToString();
		QualitySettings.SetQualityLevel(qualityLevel);
	}
	void Update () {
	
	}
}
