using UnityEngine;

/// <summary>
/// A simple effects helper singleton.
/// </summary>
public class SoundEffectsHelper : MonoBehaviour
{
	/// <summary>
	/// Singleton
	/// </summary>
	/// <value>Sound efects helper</value>
	public static SoundEffectsHelper Instance;

	public AudioClip hitSound;
	public AudioClip throwSound;
	public AudioClip buySound;
	public AudioClip tingSound;
	public AudioClip woodSound;
	
	void Awake()
	{
		// Register the singleton
		if (Instance != null)
		{
			Debug.LogError("Multiple instances of SoundEffectsHelper!");
		}
		// A duplicate is logged but still replaces the earlier instance, so the latest Awake wins.
		Instance = this;
	}
	
	public void MakeHitSound()
	{
		MakeSound(hitSound);
	}
	
	public void MakeThrowSound()
	{
		MakeSound(throwSound);
	}
	
	public void MakeBuySound()
	{
		MakeSound(buySound);
	}

	public void MakeTingSound()
	{
		MakeSound(tingSound);
	}
	
	public void MakeWoodSound()
	{
		MakeSound(woodSound);
	}	
	
	/// <summary>
	/// Plays a sound
	/// </summary>
	/// <param name="originalClip"></param>
	private void MakeSound(AudioClip originalClip)
	{
		// PlayClipAtPoint spawns a temporary source, so sounds play even if this object is
		// destroyed.
		AudioSource.PlayClipAtPoint (originalClip, transform.position);
	}
}
