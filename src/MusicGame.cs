/*
 * Loops a chosen clip on the object's AudioSource and plays it only if the saved music setting is
 * 1; ToggleMusic plays or stops without that check.
 */
using UnityEngine;

[System.Serializable]
public class MusicGame : MonoBehaviour {
	private SettingsGame settingsGO;
	
	public AudioClip[] musicClips;
	
	// Use this for initialization
	public virtual void Start () {
		settingsGO = GameObject.Find("__SettingsGame").GetComponent<SettingsGame>();
	}
	
	public virtual void PlayMusic(int num){
		audio.clip = musicClips[num];
		audio.loop = true;
		
		if(settingsGO.GetMusicOn() == 1)
			audio.Play();
	}
	
	public virtual void ToggleMusic(bool flag){
		if(flag)
			audio.Play();
		else
			audio.Stop();
	}
}
