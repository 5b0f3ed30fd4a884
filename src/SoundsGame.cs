/*
 * Plays the game's effect clips as one-shots on this object's AudioSource, each message method
 * going through PlaySound; Start must find __SettingsGame before any sound plays.
 */
using UnityEngine;

[System.Serializable]
public class SoundsGame : MonoBehaviour {
	private SettingsGame settingsGO;
	
	public AudioClip buttonClickSound;
	public AudioClip throwSound;
	public AudioClip successHitSound;
	public AudioClip hitSound;
	
	// Use this for initialization
	public virtual void Start () {
		settingsGO = GameObject.Find("__SettingsGame").GetComponent<SettingsGame>();
	}
	
	public virtual void PlayButtonClickSound(){
		PlaySound(buttonClickSound);
	}
	
	public virtual void ThrowMsg(){
		PlaySound(throwSound);
	}
	
	public virtual void SuccessHitMsg(){
		PlaySound(successHitSound);
	}
	
	public virtual void HitMsg(){
		PlaySound(hitSound);
	}
	
	public virtual void PlaySound(AudioClip clip){
		// Any value but 0 counts as on, where MusicGame plays only at exactly 1.
		if(settingsGO.GetSoundOn() != 0)
			audio.PlayOneShot(clip);
	}
}
