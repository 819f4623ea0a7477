using UnityEngine;

public static class Tools{
 	static AudioListener mListener;
	
	/// <summary>
	/// Plays a sound through the scene's audio listener, adding a listener
	/// and an AudioSource when they are missing.
	/// </summary>
	static public AudioSource PlaySound (AudioClip clip, float volume, float pitch, bool loop){
		// A null clip or a volume of 0.01 or less plays nothing and returns null.
		if (clip != null && volume > 0.01f){
			// If the listener is missing, try to find one
			if (mListener == null){
				// The listener is cached in a static field, so the search runs only while it is
				// null.
				mListener = Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;
	
				if (mListener == null){
					Camera cam = Camera.main;
					if (cam == null) cam = Object.FindObjectOfType(typeof(Camera)) as Camera;
	
					if (cam != null)
						mListener = cam.gameObject.AddComponent<AudioListener>();
				}
			}
	
			// If we have a listener, play the sound
			if (mListener != null){
				AudioSource source = mListener.audio;
				if (source == null) source = mListener.gameObject.AddComponent<AudioSource>();
				source.pitch = pitch;
	
				// One-shots overlap without touching source.clip. Looping replaces whatever clip
				// the shared source was playing.
				if (!loop){
					source.PlayOneShot(clip, volume);
				}else{
					source.volume = volume;
					source.clip = clip;
					source.loop = true;
					source.Play();
				}
				// Every call returns this same source.
				return source;
			}
		}
		return null;
	}
}
