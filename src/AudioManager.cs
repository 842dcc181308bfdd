/*
 * Owns one persistent music source and spawns temporary AudioSource objects for one-shot or
 * looping clips. StopMusic, PauseMusic and PlayMusic each cancel any running coroutine before
 * starting a new fade, so only one fadeIn or fadeOut drives the music volume at a time. The
 * private mute flag is the shared state: it records that music was last turned off, gates
 * StopMusic and PauseMusic, and decides what SwitchOnOffMusic and SwitchSoundSprites do. Turning
 * music off also sets the global AudioListener volume to 0, which silences every spawned clip as
 * well, and turning it on sets it back to 1.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : MonoBehaviour 
{

	//Audio players components.
	public AudioSource sourceMusic;

	/// <summary>
	/// Target music volume; Awake applies it, and both PlayMusic paths jump or fade back to it.
	/// </summary>
	public float sourceMusicVolume;
	private bool sourceMusicBegan;
	[Range(0,10)]
	public float fadeOutTotalTime = 0.5f;
	[Range(0,10)]
	public float fadeInTotalTime = 3.0f;
	/// <summary>
	/// manualGainTTime is the number of seconds added to a fade's clock each frame while
	/// Time.timeScale is 0, because deltaTime is then 0 and the fade would never end; at 0.02 a
	/// 3-second fade-in takes 150 frames.
	/// </summary>
	[Range(0,10)]
	public float manualGainTTime = 0.02f;
	/// <summary>
	/// True once music has been stopped or paused; it starts false, so the first StopMusic or
	/// PauseMusic call is the one that acts.
	/// </summary>
	private bool mute;

	void Awake()
	{
		if(sourceMusic == null)
		{
			sourceMusic = GetComponent<AudioSource>();
		}
		
		sourceMusic.volume = sourceMusicVolume;

		// Registers this instance on the shared game data, which is how other components reach its
		// Play methods.
		GameDataSingleton.GetInstance.audioManager = this;

		// A sound switched off in an earlier run stays off.
		if(GameDataSingleton.GetInstance.IsAudioEnabled == 0)
		{
			StopMusic(true);
		}
	}

	void Start()
	{
		// Keeps this object and its music source alive across scene loads, so the music and the
		// mute flag carry over.
		DontDestroyOnLoad(this.gameObject);
	}
	
	/// <summary>
	/// The shorter overloads fill in volume 1 and pitch 1 and forward to the five-argument version.
	/// </summary>
	public AudioSource Play (AudioClip clip, Transform emitter, bool loop = false)
	{
		return Play (clip, emitter, 1f, 1f, loop);
	}
	
	public AudioSource Play (AudioClip clip, Transform emitter, float volume, bool loop = false)
	{
		return Play (clip, emitter, volume, 1f, loop);
	}
	
	//The main Play function
	public AudioSource Play (AudioClip clip, Transform emitter, float volume, float pitch, bool loop = false)
	{
		//Create an empty game object
		GameObject go = new GameObject ("Audio: " + clip.name);
		// The sound object is parented to the emitter, so it follows the emitter and is destroyed
		// along with it.
		go.transform.position = emitter.position;
		go.transform.parent = emitter;
		
		//Create the source
		AudioSource source = go.AddComponent<AudioSource> ();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		
		// A looping source is never scheduled for destruction, so the returned source is the only
		// handle for ending it.
		if (loop)
		{
			source.loop = loop;
		}
		else
		{
			// The lifetime is the clip length at this pitch; a pitch below 1 plays it slower.
			Destroy (go, clip.length / pitch);	
		}
		
		source.Play ();
		return source;
	}
	
	public AudioSource Play (AudioClip clip, Vector3 point, bool loop = false)
	{
		return Play (clip, point, 1f, 1f, loop);
	}
	
	public AudioSource Play (AudioClip clip, Vector3 point, float volume, bool loop = false)
	{
		return Play (clip, point, volume, 1f, loop);
	}
	
	public AudioSource Play (AudioClip clip, Vector3 point, float volume, float pitch, bool loop = false)
	{
		GameObject go = new GameObject("Audio: " + clip.name);
		// No parent is set, so this sound stays at the given world point.
		go.transform.position = point;
		
		AudioSource source = go.AddComponent<AudioSource> ();
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;

		if (loop)
		{
			source.loop = loop;
		}
		else
		{
			Destroy(go, clip.length / pitch);	
		}
		
		source.Play ();
		return source;
	}

	private void DisableAudioListener()
	{
		AudioListener.volume = 0.0f;
	}

	private void EnableAudioListener()
	{
		AudioListener.volume = 1.0f;
	}

	public void SceneNeedsMute()
	{
		// Acts only while muted; it reapplies the zero listener volume and leaves the music source
		// alone.
		if(mute == true)
		{
			DisableAudioListener();
		}
	}

	public void StopMusic(bool instant = false)
	{
		// When already muted this does nothing, so a second call during a fade-out neither
		// restarts it nor turns it into an instant stop.
		if(mute == false)
		{
			mute = true;
			
			// Cancels a fade-in that may still be running, which would otherwise keep raising the
			// volume during the fade-out.
			StopAllCoroutines();
			
			if(instant == true)
			{
				DisableAudioListener();
				sourceMusic.Stop();
			}
			else
			{
				// The fade-out zeroes the listener only when it finishes, so other clips stay
				// audible during the fade.
				StartCoroutine(fadeOut(sourceMusic, true));
			}
		}
	}

	public void PauseMusic(bool instant = false)
	{
		if(mute == false)
		{
			mute = true;
			
			StopAllCoroutines();
			
			if(instant == true)
			{
				DisableAudioListener();
				sourceMusic.Pause();
			}
			else
			{
				StartCoroutine(fadeOut(sourceMusic, false));
			}
		}
	}

	public void PlayMusic(bool instant = false)
	{
		// Both branches do the same work, so every call cancels any running fade, clears mute and
		// restarts the music, either at once at sourceMusicVolume or by fading in from 0.
		if(mute == true)
		{
			mute = false;
			
			StopAllCoroutines();
			
			if(instant == true)
			{
				sourceMusic.volume = sourceMusicVolume;
				EnableAudioListener();
				sourceMusic.Play();
			}
			else
			{
				StartCoroutine(fadeIn(sourceMusic));
			}
		}
		else
		{
			mute = false;
			
			StopAllCoroutines();
			
			if(instant == true)
			{
				sourceMusic.volume = sourceMusicVolume;
				EnableAudioListener();
				sourceMusic.Play();
			}
			else
			{
				StartCoroutine(fadeIn(sourceMusic));
			}
		}
	}

	/// <summary>
	/// Ramps the volume linearly from 0 to sourceMusicVolume over fadeInTotalTime; with 3 s and a
	/// target of 0.6, the volume is 0.5 × 0.6 = 0.3 at 1.5 s. It restarts the source and enables
	/// the listener first, so the ramp is audible.
	/// </summary>
	private IEnumerator fadeIn(AudioSource audioSource)
	{
		float currentTransitionTime = 0.0f;
		bool finished = false;
		float finalVolume = sourceMusicVolume;

		audioSource.volume = 0;
		audioSource.Play ();
		EnableAudioListener();

		while(!finished)
		{
			float currentTimeEvaluate = currentTransitionTime / fadeInTotalTime;
			
			// The ratio usually overshoots 1 rather than landing on it, so the last step snaps to
			// the exact target.
			if (currentTimeEvaluate >= 1.0f)
			{
				finished = true;
				audioSource.volume = finalVolume;
			}
			else
			{
				audioSource.volume = (currentTimeEvaluate * finalVolume);

				// We need to check if timeScale is 0 in order to complete the fase fadein and fadeout
				if(Time.timeScale == 0)
				{
					currentTransitionTime += manualGainTTime;
				}
				else
				{
					currentTransitionTime += Time.deltaTime;
				}

				// Yielding 0 resumes the loop on the next frame.
				yield return 0;
			}
		}
	}

	private IEnumerator fadeOut(AudioSource audioSource, bool stopIt)
	{
		float currentTransitionTime = 0.0f;
		bool finished = false;
		// The ramp starts from the volume the source has now, so a fade-out that interrupts a
		// fade-in begins at the partial volume, not at sourceMusicVolume.
		float InitialVolume = audioSource.volume;
		
		while(!finished)
		{
			float currentTimeEvaluate = currentTransitionTime / fadeOutTotalTime;
			
			if (currentTimeEvaluate >= 1.0f)
			{
				finished = true;
				audioSource.volume = 0;

				// stopIt chooses between Stop and Pause; the listener is zeroed only after the
				// source is already silent.
				if(stopIt == true)
				{
					audioSource.Stop ();
				}
				else
				{
					audioSource.Pause();
				}

				DisableAudioListener();
			}
			else
			{
				audioSource.volume = (InitialVolume - (currentTimeEvaluate * InitialVolume));

				// We need to check if timeScale is 0 in order to complete the fase fadein and fadeout
				if(Time.timeScale == 0)
				{
					currentTransitionTime += manualGainTTime;
				}
				else
				{
					currentTransitionTime += Time.deltaTime;
				}

				yield return 0;
			}
		}
	}

	public bool SourceMusicBegan
	{
		get
		{
			return sourceMusicBegan;
		}
		set
		{
			sourceMusicBegan = value;
		}
	}

	public bool SwitchOnOffMusic(bool stopIt, bool instant)
	{
		// Returns true only when it turned music back on. When music is already muted and stopIt
		// is true, the StopMusic call does nothing because of its own mute check.
		if(mute == true && stopIt == false)
		{
			PlayMusic(instant);
			return true;
		}		

		if(stopIt == true)
		{
			StopMusic(instant);
		}
		else
		{
			PauseMusic(instant);
		}

		return false;
	}

	public bool AudioMute
	{
		get
		{
			return mute;
		}
	}

	public void SwitchSoundSprites(GameObject spriteOn, GameObject spriteOff)
	{
		// Reads mute at the moment of the call: while muted spriteOff is shown and spriteOn
		// hidden, and the reverse otherwise.
		if(mute == true)
		{
			spriteOn.SetActive(false);
			spriteOff.SetActive(true);
		}
		else
		{
			spriteOn.SetActive(true);
			spriteOff.SetActive(false);
		}
	}
}
