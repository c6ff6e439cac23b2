using UnityEngine;

/// <summary>
/// For storing and playing audio clips.
/// </summary>
[RequireComponent (typeof(AudioSource))]
public class CAudioManager : MonoBehaviour {
	
	public AudioClip[] clips;
    /// <summary>
    /// Applies the saved mute state every frame, the same way SettingsMenu does.
    /// </summary>
    void Update()
    {
        if (PlayerPrefs.GetInt("Sound Mute") == 1)
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
    }
	
	/// <summary>
	/// Plays a clip.
	/// </summary>
	/// <param name="wait">See wait.</param>
	/// <param name="clip">Clip.</param>
	public void Play(bool wait, AudioClip clip) {
		Play (wait, clip, 0f);
	}

	/// <summary>
	/// Plays a clip with a delay.
	/// </summary>
	/// <param name="wait">If the manager should wait for any clip playing to finish before playing this one.</param>
	/// <param name="clip">Clip.</param>
	/// <param name="delay">Delay.</param>
	public void Play(bool wait, AudioClip clip, float delay) {
		// With wait set, a clip already playing makes the call do nothing. The request is dropped,
		// not queued.
		if(wait && audio.isPlaying) { // Make sure we havent a clip playing
			return;
		}
		
		audio.clip = clip; // Store new clip
		// A delay of zero or less plays at once.
		if(delay <= 0f) {
			audio.Play(); // Play
		}
		else {
			audio.PlayDelayed(delay); // Play delayed
		}
	}

	//Play by name
	/// <summary>
	/// Plays a clip by name.
	/// </summary>
	/// <param name="wait">Wait.</param>
	/// <param name="name">Name.</param>
	public void Play(bool wait, string name) {
		Play (wait, name, 0f);
	}

	/// <summary>
	/// Plays a clip by name with a delay.
	/// </summary>
	/// <param name="wait">Wait.</param>
	/// <param name="name">Name.</param>
	/// <param name="delay">Delay.</param>
	public void Play(bool wait, string name, float delay) {
		// Matches by exact name and plays the first hit. An unknown name does nothing.
		foreach (AudioClip clip in clips) { // Go through our clips
			if(name == clip.name) { // If we found a clip with the right name
				Play (wait, clip, delay); // Send it to the other Play function
				return; // Return
			}
		}
		return;
	}
	
	// Play current
	/// <summary>
	/// Plays the current clip.
	/// </summary>
	/// <param name="wait">Wait.</param>
	public void Play(bool wait) {
		if(wait && audio.isPlaying) { // Make sure we dont have any clip playing
			return;
		}
		audio.Play();
	}

	//Play by id
	/// <summary>
	/// Play by id.
	/// </summary>
	/// <param name="wait">Wait.</param>
	/// <param name="number">Number.</param>
	public void Play(bool wait, int number) {
		// The index must be within clips, or an out-of-range exception is thrown.
		Play(wait, clips[number]);
	}

	//Play by id with delay
	/// <summary>
	/// Play by id with a delay.
	/// </summary>
	/// <param name="wait">Wait.</param>
	/// <param name="number">Number.</param>
	/// <param name="delay">Delay.</param>
	public void Play(bool wait, int number, float delay) {
		Play(wait, clips[number], delay);
	}

	//Play random
	/// <summary>
	/// Plays a random clip.
	/// </summary>
	/// <param name="wait">Wait.</param>
	public void PlayRandom(bool wait) {
		PlayRandom (wait, 0, clips.Length);
	}
	
	//Play random between range
	/// <summary>
	/// Plays a random clip between range.
	/// </summary>
	/// <param name="wait">Wait.</param>
	/// <param name="min">Minimum.</param>
	/// <param name="max">Max.</param>
	public void PlayRandom(bool wait, int min, int max) {
		PlayRandom (wait, min, max, 0f);
	}
	
	//Play random with delay
	/// <summary>
	/// Plays a random clip with a delay.
	/// </summary>
	/// <param name="wait">Wait.</param>
	/// <param name="min">Minimum.</param>
	/// <param name="max">Max.</param>
	/// <param name="delay">Delay.</param>
	public void PlayRandom(bool wait, int min, int max, float delay){
		// With ints, Random.Range leaves out max, so PlayRandom(wait) can pick any index from 0 to
		// clips.Length-1.
		Play(wait, Random.Range(min, max), delay);
	}
	
	//Check if anything is playing
	/// <summary>
	/// Determines whether this instance anything is playing.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing; otherwise, <c>false</c>.</returns>
	public bool IsPlaying() {
		return audio.isPlaying;
	}
	//check for clip by name
	/// <summary>
	/// Determines whether this instance is playing the specified name.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing the specified name; otherwise, <c>false</c>.</returns>
	/// <param name="name">Name.</param>
	public bool IsPlaying(string name) {
		// Compares by name, so different clips sharing a name count as a match.
		if(IsPlaying() && name == audio.clip.name) {
			return true;
		}
		return false;
	}
	//Check for clip with number
	/// <summary>
	/// Determines whether this instance is playing the specified number.
	/// </summary>
	/// <returns><c>true</c> if this instance is playing the specified number; otherwise, <c>false</c>.</returns>
	/// <param name="number">Number.</param>
	public bool IsPlaying(int number) {
		if(IsPlaying() && audio.clip.name == clips[number].name) {
			return true;
		}
		return false;
	}
	
	//Pause
	/// <summary>
	/// Pause this instance.
	/// </summary>
	public void Pause() {
		audio.Pause();
	}
	
	//Stop
	/// <summary>
	/// Stop this instance.
	/// </summary>
	public void Stop() {
		audio.Stop();
	}
	
	//Get the current clip
	/// <summary>
	/// Gets the clip.
	/// </summary>
	/// <returns>The clip.</returns>
	public AudioClip GetClip() {
		return audio.clip;
	}
	
	//Set a clip with number
	/// <summary>
	/// Sets the clip.
	/// </summary>
	/// <param name="number">Number.</param>
	/// <param name="clip">Clip.</param>
	public void SetClip(int number, AudioClip clip) {
		clips[number] = clip;
	}
	
	//Set a clip with name
	/// <summary>
	/// Sets the clip.
	/// </summary>
	/// <param name="number">Number.</param>
	/// <param name="name">Name.</param>
	/// <param name="clip">Clip.</param>
	public void SetClip(int number, string name, AudioClip clip) {
		clips[number] = clip;
		// Renames the clip object itself, so every other reference to that clip sees the new name.
		clip.name = name;
	}
	
	//Set a range of clip at once
	/// <summary>
	/// Sets the clip.
	/// </summary>
	/// <param name="names">Names.</param>
	/// <param name="clips">Clips.</param>
	public void SetClip(string[] names, AudioClip[] clips) {
		// The array passed in is used directly, not copied. names needs at least as many entries
		// as clips.
		this.clips = clips;
		for (int i = 0; i<clips.Length; i++) {
			this.clips[i].name = names[i];
		}
	}
	
	//Get a clip with number
	/// <summary>
	/// Finds the clip.
	/// </summary>
	/// <returns>The clip.</returns>
	/// <param name="number">Number.</param>
	public AudioClip FindClip(int number) {
		return clips[number];
	}
	
	//Get a clip with name
	/// <summary>
	/// Finds the clip.
	/// </summary>
	/// <returns>The clip.</returns>
	/// <param name="name">Name.</param>
	public AudioClip FindClip(string name) {
		foreach (AudioClip clip in clips) {
			if(name == clip.name) {
				return clip;
			}
		}
		// Returns null if no clip has that name.
		return null;
	}
	
	//Check if AudioManager has a clip
	/// <summary>
	/// Finds the clip.
	/// </summary>
	/// <returns><c>true</c>, if clip was found, <c>false</c> otherwise.</returns>
	/// <param name="clip">Clip.</param>
	public bool FindClip(AudioClip clip) {
		foreach (AudioClip orClip in clips) {
			if(orClip == clip) {
				return true;
			}
		}
		return false;
	}
	
	//Volume
	/// <summary>
	/// Gets or sets the volume.
	/// </summary>
	/// <value>The volume.</value>
	public float Volume {
		get {
			return audio.volume;
		}
		set {
			float volume = value;
		    
		    // Volume is clamped to 0 to 1.
		    if(volume > 1f) {
				volume = 1f;
			}
			else if(volume < 0f) {
				volume = 0f;
			}
			
			audio.volume = volume;
		}
	}
	
	//Pitch
	/// <summary>
	/// Sets the pitch.
	/// </summary>
	/// <param name="pitch">Pitch.</param>
	public void SetPitch(float pitch) {
		// Pitch is clamped to -3 to 3. Negative values play the clip backwards.
		if(pitch > 3.0f) {
			pitch = 3.0f;
		}
		else if(pitch < -3.0f) {
			pitch = -3.0f;
		}
		
		audio.pitch = pitch;
	}
}
