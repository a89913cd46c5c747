/*
 * Plays music and sound effects through Unity AudioSources, and saves both volumes in PlayerPrefs.
 * Clips load from Resources under "Audio/" on first use and are cached by name in clips, which
 * every play method shares. Background music plays on this object's own source and short effects
 * on a child source. Positional game effects play on Sound objects spawned from the "Projectiles"
 * pool, and meteo effects on extra sources added to this object. Awake must run before any play
 * call, since it reads the saved volumes and finds the effect source and the sound prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraAudio : MonoBehaviour {
	public bool backMusic;
	/// <summary>
	/// Sources added to this object for meteo effects. Idle ones are reused before a new one is
	/// added, so the list only grows.
	/// </summary>
	List<AudioSource> audioSources = new List<AudioSource>();
    /// <summary>
    /// Sources currently playing the two specially named clips, kept so StopGameEffect can cut them
    /// short. An entry leaves when its clip ends or is stopped.
    /// </summary>
    List<AudioSource> gSources = new List<AudioSource>();

	AudioClip background;
	AudioClip effect;

	AudioSource effectSource;
	GameObject soundGO;

	float musicInBackground;
	float soundEffects;

	public List<AudioClip> clips;

	public float SoundEffects {
		get{return soundEffects;}
		// Writing the volume also saves it and swaps the clip cache for an empty list, so later
		// plays reload their clips from Resources.
		set{soundEffects = value; PlayerPrefs.SetFloat("SoundEffects", soundEffects); clips = new List<AudioClip>();}
	}

	public float MusicInBackground {
		get{return musicInBackground;}
		// Applies the volume to the main camera's audio source at once and saves it.
		set{musicInBackground = value; Camera.main.audio.volume = musicInBackground; PlayerPrefs.SetFloat("MusicInBackground", musicInBackground);}
	}

	void Awake(){
		// A saved value wins. Otherwise both volumes start at 0.5 and are stored so the key exists
		// on the next run.
		if(PlayerPrefs.HasKey("MusicInBackground")){
			MusicInBackground = PlayerPrefs.GetFloat("MusicInBackground");
		}else{
			MusicInBackground = 0.5f;
			PlayerPrefs.SetFloat("MusicInBackground", MusicInBackground);
		}

		if(PlayerPrefs.HasKey("SoundEffects")){
			SoundEffects = PlayerPrefs.GetFloat("SoundEffects");
		}else{
			SoundEffects = 0.5f;
			PlayerPrefs.SetFloat("SoundEffects", SoundEffects);
		}

		effectSource = transform.FindChild("SoundEffect").GetComponent<AudioSource>();

		// Falls back to the object tagged "sound" when the child gives no AudioSource.
		if(effectSource == null){
			GameObject tSound = GameObject.FindGameObjectWithTag("sound");
			effectSource = tSound.GetComponent<AudioSource>();
		}

		soundGO = Resources.Load("Audio/Sound") as GameObject;

		clips = new List<AudioClip>();
	}

	/// <summary>
	/// Clips are cached by name; a miss loads "Audio/&lt;name&gt;" from Resources and adds it, unless
	/// the load returns null.
	/// </summary>
	public void PlayBackgroundEffect(string clipPlay){
		AudioClip ac = clips.Find( delegate(AudioClip c){ return c.name == clipPlay; } );
		
		if(ac == null){
			ac = Resources.Load("Audio/" + clipPlay) as AudioClip;
			if(ac != null) clips.Add(ac);
		}

		// The track restarts only when a different clip is requested, so repeated calls with the
		// playing clip leave it running.
		if (audio.clip != ac) {
			audio.clip = ac;
			audio.volume = musicInBackground;
			audio.Play();
			audio.loop = true;
		}
	}


	public void StopBackgroundEffect(){
		// Stopping switches to the MainMenu track rather than silencing the source.
		PlayBackgroundEffect("MainMenu");
	}

	public void PlayEffect(string clipPlay){
		// A volume of zero or less skips the effect entirely, including the clip lookup and load.
		if(SoundEffects > 0){
			AudioClip ac = clips.Find( delegate(AudioClip c){ return c.name == clipPlay; } );

			if(ac == null){
				ac = Resources.Load("Audio/" + clipPlay) as AudioClip;
				if(ac != null) clips.Add(ac);
			}

			// This source plays one effect at a time: a request made while it is busy is dropped,
			// not queued.
			if(!effectSource.isPlaying){
				effectSource.audio.clip = ac;
				effectSource.audio.volume = soundEffects;
				effectSource.audio.PlayOneShot(ac);
			}

		}
	}

	public void PlayGameEffect(string clipPlay, Vector3 position){
		if(SoundEffects > 0){
			AudioClip ac = clips.Find( delegate(AudioClip c){ return c.name == clipPlay; } );
			if(ac == null){
				ac = Resources.Load("Audio/" + clipPlay) as AudioClip;
				if(ac != null) clips.Add(ac);
			}

			StartCoroutine(PlaySound(position, ac));
		}
	}

	/// <summary>
	/// Spawns a pooled Sound object at the position, plays the clip once at full volume, waits the
	/// clip's length and despawns the object. A null clip gives a zero wait.
	/// </summary>
	IEnumerator PlaySound(Vector3 posSound, AudioClip clip){		
		GameObject gObject = PoolManager.Pools["Projectiles"].Spawn(soundGO, posSound, Quaternion.identity) as GameObject;
		
		if( gObject != null){		
			AudioSource au = gObject.GetComponent<AudioSource>();
			// Adds a source if the pooled object has none.
			if(au == null) au = gObject.AddComponent<AudioSource>();

            // Only these two clips are registered, so StopGameSound can stop them before they
            // finish.
            if (clip != null && (clip.name == "Ljudi juris" || clip.name == "Orci juris"))
            {
                gSources.Add(gObject.GetComponent<AudioSource>());
            }

			au.clip = clip;
			au.volume = 1f;
			au.PlayOneShot(clip);
			
			float fcliptime = 0;							
			if( au.clip != null ) fcliptime = au.clip.length;		
			
			yield return new WaitForSeconds(fcliptime);
			// Removing is harmless if StopGameSound already dropped this source.
			gSources.Remove(au);
			au.clip = null;
			
		}
		PoolManager.Pools["Projectiles"].Despawn(gObject);
	}

    public void StopGameEffect(string clipPlay, Vector3 position)
    {
        // Only clips already in the cache can be stopped; an unknown name does nothing.
        if (SoundEffects > 0)
        {
            AudioClip ac = clips.Find(delegate(AudioClip c) { return c.name == clipPlay; });
            if (ac != null)
            {
                StopGameSound(position, ac);
            }
        }
    }
    /// <summary>
    /// Matches by clip reference and stops every tracked source playing it. i steps back after each
    /// removal, so the element shifted into slot i is not skipped.
    /// </summary>
    void StopGameSound(Vector3 posSound, AudioClip clip)
    {
        for (int i = 0; i < gSources.Count; i++)
        {
            if (gSources[i].clip == clip)
            {
                gSources[i].Stop();
                gSources.Remove(gSources[i]);
                i--;
            }
        }
    }

    public void PlayMeteoEffect(string clipPlay, Vector3 position)
    {
        if (SoundEffects > 0)
        {
            AudioClip ac = clips.Find(delegate(AudioClip c) { return c.name == clipPlay; });
            if (ac == null)
            {
                ac = Resources.Load("Audio/" + clipPlay) as AudioClip;
                if (ac != null) clips.Add(ac);
            }

            StartCoroutine(PlayMeteoSound(position, ac));
        }
    }
    IEnumerator PlayMeteoSound(Vector3 posSound, AudioClip clip)
    {
        // Reuses the first source that is not playing, and adds a new one only when all are busy.
        // For example, three overlapping meteo sounds leave three sources.
        AudioSource aSource = audioSources.Find(delegate(AudioSource ac) { return !ac.isPlaying; });
        AudioSource au;

        if (aSource != null) au = aSource;

        else
        {
            au = gameObject.AddComponent<AudioSource>();
        
            audioSources.Add(au);
        }
        

        au.clip = clip;
        au.volume = 1f;
        au.PlayOneShot(clip);

        float fcliptime = 0;
        if (au.clip != null) fcliptime = au.clip.length;

        yield return new WaitForSeconds(fcliptime);
        // Reuse is decided by isPlaying, not by this field, so clearing the clip only drops the
        // reference.
        au.clip = null;
    }
	/// <summary>
	/// Stops the music source, unloads the clips held in background and effect, and drops both
	/// references.
	/// </summary>
	public void UnLoadMusicInBackground(){
		audio.Stop();
		Resources.UnloadAsset(background);
		Resources.UnloadAsset(effect);

		background = null;
		effect = null;
	}

	public void PlayShopMelody(){
		PlayBackgroundEffect("TowerShop");
	}

	public void UnLoadSoundEffects(){
		// Each clip leaves the cache before it is unloaded, so the cache never refers to an
		// unloaded asset.
		while(clips.Count > 0){
			AudioClip clip = clips[0];
			clips.Remove(clip);
			Resources.UnloadAsset(clip);
		}
	}

	/// <summary>
	/// Writes the fields directly, so neither PlayerPrefs nor the camera volume changes. Later
	/// effect calls see zero and skip, and music started afterwards plays at volume 0.
	/// </summary>
	public void GameOver(){
		soundEffects = 0;
		musicInBackground = 0;
	}
}
