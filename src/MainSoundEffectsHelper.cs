/*
 * Central audio player that survives scene loads: the first instance becomes the static Instance,
 * and any later copy destroys itself. Sound effects are loaded by name from Resources/Sounds and
 * played as one-shot clips. Background and ambient tracks are inspector-assigned clips played on
 * this object's own AudioSource. Setting the PlayerPrefs strings Options_SFX or Options_Music to
 * "Off" suppresses effects or music, and coroutine helpers fade the music volume out or in.
 */
using UnityEngine;
using System.Collections;

public class MainSoundEffectsHelper : MonoBehaviour
{
   public static MainSoundEffectsHelper Instance;

   //music list
   public AudioClip bgm_mellow_s;
   public AudioClip bgm_mellow2_s;
   public AudioClip bgm_mellow3_s;
   public AudioClip bgm_battle1_s;
   public AudioClip bgm_battle2_s;
   public AudioClip bgm_battle3_s;
   public AudioClip bgm_battle4_s;
   public AudioClip bgm_peace1_s;
   public AudioClip bgm_peace2_s;
   public AudioClip bgm_peace3_s;
   public AudioClip bgm_peace4_s;
   public AudioClip bgm_dark_s;
   public AudioClip bgm_dark2_s;
   public AudioClip bgm_sad_s;
   public AudioClip bgm_sad2_s;
   public AudioClip bgm_happy_s;
   public AudioClip bgm_happy2_s;
   public AudioClip env_forest_s;
   public AudioClip env_night_s;
   public AudioClip env_rain_s;
   public AudioClip env_water_s;
   public AudioClip env_cave_s;
   public AudioClip env_fire_s;
   public AudioClip env_morning_s;

   //3d music
   public AudioClip p3music4Sound;

   void Awake()
   {
       DontDestroyOnLoad(transform.gameObject);
        
        // The return stops a duplicate from overwriting Instance.
        if (Instance != null) {
			Debug.Log("multiple instances of soundEffects");
			Destroy(gameObject);
			return;
		}
		Instance = this;
   }
   // Use this for initialization
   void Start () {
	
   }
   
   // Update is called once per frame
   void Update () {
	
   }
   public void playSound(string soundFile)
   {
		if (PlayerPrefs.GetString("Options_SFX") == "Off"){
			return;
		}
		// If no clip has a matching name, the as cast yields null.
		var audioClip = Resources.Load("Sounds/" + soundFile, typeof(AudioClip)) as AudioClip;
        Debug.Log(soundFile);
		MakeSound(audioClip);
   }

	public void playSoundWithPitch(string soundFile){
		var audioClip = Resources.Load("Sounds/" + soundFile, typeof(AudioClip)) as AudioClip;
		// The 0.3 pitch stays on the shared AudioSource and carries over to music played
		// afterwards, because MakeMusic sets volume and clip but not pitch.
		audio.pitch = 0.3f;
		audio.PlayOneShot(audioClip);
	}

	// All sound files
	void beep(){playSound("beep-glitchy");}
	void beep2(){playSound("knife_sheath5");}
	
	void env_rain() {MakeMusic(env_rain_s); }
	void env_cave() {MakeMusic(env_cave_s); }
	void env_fire() { MakeMusic(env_fire_s); }
	void env_night() { MakeMusic(env_night_s); }
	void env_morning() { MakeMusic(env_morning_s); }
	void env_forest() { MakeMusic(env_forest_s); }
	void env_water() { MakeMusic(env_water_s); }

	void bgm_sad() { MakeMusic(bgm_sad_s); }
	void bgm_sad2() { MakeMusic(bgm_sad2_s); }
	void bgm_happy() { MakeMusic(bgm_happy_s); }
	void bgm_happy2() { MakeMusic(bgm_happy2_s); }
	void bgm_mellow() { MakeMusic(bgm_mellow_s); }
	void bgm_mellow2() { MakeMusic(bgm_mellow2_s); }
	void bgm_mellow3() { MakeMusic(bgm_mellow3_s); }
	void bgm_battle1() { MakeMusic(bgm_battle1_s); }
	void bgm_battle2() { MakeMusic(bgm_battle2_s); }
	void bgm_battle3() { MakeMusic(bgm_battle3_s); }
	void bgm_battle4() { MakeMusic(bgm_battle4_s); }
	void bgm_peace1() { MakeMusic(bgm_peace1_s); }
	void bgm_peace2() { MakeMusic(bgm_peace2_s); }
	void bgm_peace3() { MakeMusic(bgm_peace3_s); }
	void bgm_peace4() { MakeMusic(bgm_peace4_s); }
	void bgm_dark() { MakeMusic(bgm_dark_s); }
	void bgm_dark2() { MakeMusic(bgm_dark2_s); }

	public void nomusic() { audio.Stop(); }
	/// <summary>
	/// PlayClipAtPoint creates a temporary object named "One shot audio", and Find removes only the
	/// first such object it locates.
	/// </summary>
	public void nosounds() { Destroy(GameObject.Find("One shot audio")); }

	
	//Music functions
	void fadeout()
	{
		// The coroutine is started by name, so this string must match the method name, and
		// StopCoroutine can stop it by the same name.
		StartCoroutine("fadeOut");
	}

	void fadein()
	{
		StartCoroutine("fadeIn");
	}
	
	void MakeSound(AudioClip audioclip)
	{
		AudioSource.PlayClipAtPoint(audioclip, transform.position);
	}

	void MakeMusic(AudioClip audioclip)
	{
		if (PlayerPrefs.GetString("Options_Music") == "Off"){
			return;
		}
		audio.Stop();
		// Resets the volume to full, so any earlier fade is undone before the new clip starts.
		audio.volume = 1.0f;
		audio.clip = audioclip;
		audio.Play();
	}

	IEnumerator fadeOut()
	{
		float volume = 1.0f;
		// The volume drops by each frame's elapsed time, reaching zero after about one second;
		// playback itself keeps running.
		while (volume >= 0)
		{
			volume -= Time.deltaTime;
			audio.volume = volume;
			yield return null;
		}
	}

	IEnumerator fadeIn()
	{
		// Playback starts before the ramp, so the track rises from silence to full volume over
		// about one second.
		audio.Play();
		float volume = 0.0f;
		while (volume <= 1)
		{
			volume += Time.deltaTime;
			audio.volume = volume;
			yield return null;
		}
	}
}
