/*
 * Plays battle sound effects. Awake stores the component in the static Instance, and other code
 * calls named methods such as MainLaser or MakeExplosionSound. Each of these passes one clip and a
 * fixed volume to MakeSound. MakeSound plays nothing when the saved Options_SFX setting is "Off";
 * otherwise it plays the clip once at this object's position. The three explosion methods share
 * one clip at volumes 0.7, 0.4 and 0.2.
 */
using UnityEngine;

public class BattleSounds : MonoBehaviour {
 
	public static BattleSounds Instance;
	public AudioClip main_laser;
	public AudioClip main_laser_charge;
	public AudioClip main_missile;
	public AudioClip main_boost;
	public AudioClip main_repair;
	public AudioClip fighter_laser;
	public AudioClip fighter_missile;
	public AudioClip fighter_deploy;
	public AudioClip blast;
	public AudioClip blast2;
	public AudioClip explosion;
	public AudioClip hitSound;
	public AudioClip asteroid;
	public AudioClip shipDestroyed;
	
  void Awake() {
    // Register the singleton
    if (Instance != null)
      Debug.LogError("Multiple instances of SoundEffectsHelper!");
    // A later instance still replaces the earlier one after the error is logged, so Instance
    // refers to the last object to wake.
    Instance = this;
  }

  public void MainLaser() {
    MakeSound(main_laser, 0.5f);
  }
  public void MainBoost() {
    MakeSound(main_boost, 1.0f);
  }
  public void MainRepair() {
    MakeSound(main_repair, 0.5f);
  }
  public void MainLaserCharge() {
    MakeSound(main_laser_charge, 0.5f);
  }
  public void MainMissile() {
    MakeSound(main_missile, 1.0f);
  }
  public void FighterLaser() {
    MakeSound(fighter_laser, 0.5f);
  }
  public void FighterMissile() {
    MakeSound(fighter_missile, 0.5f);
  }
  public void FighterDeploy() {
    MakeSound(fighter_deploy, 0.5f);
  }
  public void MakeBlastSound() {
    MakeSound(blast, 1f);
  }
  public void MakeBlastSound2() {
    MakeSound(blast2, 1f);
  }
  public void MakeExplosionSound() {
    MakeSound(explosion, 0.7f);
  }
  public void MakeSmallExplosionSound() {
    MakeSound(explosion, 0.4f);
  }
  public void MakeTinyExplosionSound() {
    MakeSound(explosion, 0.2f);
  }
  public void MakeHitSound() {
    MakeSound(hitSound, 1f);
  }
  public void MakeAsteroidSound() {
    MakeSound(asteroid, 1f);
  }
  public void ShipDestroyed() {
    MakeSound(shipDestroyed, 1f);
  }
  private void MakeSound(AudioClip originalClip, float volume) {
    // As it is not 3D audio clip, position doesn't matter.
	if(PlayerPrefs.GetString("Options_SFX") == "Off"){
		return;
	}
    AudioSource.PlayClipAtPoint(originalClip, transform.position,volume);
  }
}
