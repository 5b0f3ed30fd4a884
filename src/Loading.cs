/*
 * Acts as a short transition scene. After a two-second wait it resets game status, score and force
 * value to zero on the settings object and restores normal time. It then shows an interstitial,
 * fades out and loads the gameplay scene. On Android, the back key goes to the main menu instead.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Loading : MonoBehaviour {
	// Use this for initialization
	public virtual IEnumerator Start () {
		yield return new WaitForSeconds(2);
		
		GameObject.Find("__SettingsGame").SendMessage("SetGameStatus", 0);
		GameObject.Find("__SettingsGame").SendMessage("SetGameScore", 0);
		GameObject.Find("__SettingsGame").SendMessage("SetForceValue", 0f);
		
		Time.timeScale = 1;
		
		GameObject.Find("GoogleMobileAdsObj").SendMessage("ShowInterstitial");
		
		GameObject.Find("FadeInOut").SendMessage("FadeOut");
		Application.LoadLevel("Gameplay");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");
				GameObject.Find("FadeInOut").SendMessage("FadeOut");
				Application.LoadLevel("Mainmenu");
			}
		}
	}
}
