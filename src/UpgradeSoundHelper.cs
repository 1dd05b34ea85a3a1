/*
 * Exposes a static Instance that plays the purchase, error and beep clips at its own position.
 * Each new instance replaces Instance and logs an error if one was already set.
 */
using UnityEngine;

public class UpgradeSoundHelper : MonoBehaviour {

    public static UpgradeSoundHelper Instance;

    public AudioClip purchase;
	public AudioClip error;
	public AudioClip beep;

    void Awake()
    {
        if (Instance != null)
        {
            Debug.LogError("Multiple instances of SoundEffectsHelper!");
        }

        Instance = this;
    }

    public void Purchase()
    {
        // PlayClipAtPoint creates a temporary audio source at full volume, so quick repeat clicks
        // can overlap their sounds.
        AudioSource.PlayClipAtPoint(purchase, transform.position, 1f);
    }
	
	public void Error()
    {
        AudioSource.PlayClipAtPoint(error, transform.position, 1f);
    }

	public void Beep()
    {
        AudioSource.PlayClipAtPoint(beep, transform.position, 1f);
    }
	/// <summary>
	/// Makes the sound.
	/// </summary>
	/// <param name="originalClip">Original clip.</param>
    private void MakeSound(AudioClip originalClip)
    {
        // As it is not 3D audio clip, position doesn't matter.
        AudioSource.PlayClipAtPoint(originalClip, transform.position);
    }

}
