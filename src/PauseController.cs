/*
 * Runs the in-game pause overlay with immediate-mode GUI. Status 2 draws the pause button and
 * status 4 draws the pause screen. ChangeGameStatus stores the status, writes it to the settings
 * object and forwards it to objectsEffecting. Pausing sets the time scale to zero, and every exit
 * from the pause screen sets it back to one.
 */
using UnityEngine;

[System.Serializable]
public class PauseController : MonoBehaviour {
	public GUIStyle btnPause;
	public GUIStyle btnResume;
	public GUIStyle btnReplay;
	public GUIStyle btnMainmenu;
	
	public Texture bgPause;
	
	private int gameStatusCheck;
	
	public GameObject objectsEffecting;
	
	// Use this for initialization
	public virtual void Start () {
		// The initial status goes only to objectsEffecting, not to the settings object.
		gameStatusCheck = 2;
		objectsEffecting.gameObject.SendMessage("ChangeGameStatus", gameStatusCheck);
	}
	
	
	/// <summary>
	/// Reached through SendMessage on this object, so any other component here with the same method
	/// name receives the status too.
	/// </summary>
	public virtual void ChangeGameStatus(int num){
		gameStatusCheck = num;
		GameObject.Find("__SettingsGame").SendMessage("SetGameStatus", gameStatusCheck);
		objectsEffecting.gameObject.SendMessage("ChangeGameStatus", gameStatusCheck);
	}
	
	
	public virtual void OnGUI () {
		if(gameStatusCheck == 2){
			if (GUI.Button (new Rect (Screen.width/48, Screen.height/30, Screen.width/12, Screen.width/12), "", btnPause)) {
				print("Paused clicked");
				// OnGUI keeps running with time scale zero, so the pause screen stays usable.
				Time.timeScale = 0;	
				gameObject.SendMessage("ChangeGameStatus", 4);
				GameObject.Find("StartAppInterstitialAd").SendMessage("ShowInterstitialAd");
			}
		}
		else if(gameStatusCheck == 4){
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bgPause);
			
			// Horizontal position mixes two fractions; for example, a width of 1000 gives 772 -
			// 100 = 672.
			if (GUI.Button (new Rect (Screen.width/1.295f - Screen.width/10,Screen.height/2.9f, Screen.width/6, Screen.width/6), "", btnResume)) {
				Time.timeScale = 1;
				gameObject.SendMessage("ChangeGameStatus", 2);
				GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");		
			}
			
			if (GUI.Button (new Rect (Screen.width/2.4f ,Screen.height/2.9f, Screen.width/6, Screen.width/6), "", btnReplay)) {
				Time.timeScale = 1;	
				GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");					
				// Replay reloads through the loading scene, which resets status, score and force
				// before gameplay.
				Application.LoadLevel("Loading");
			}
			
			if (GUI.Button (new Rect (Screen.width/15+Screen.width/10,Screen.height/2.9f, Screen.width/6, Screen.width/6), "", btnMainmenu)) {
				Time.timeScale = 1;
				GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");							
				GameObject.Find("FadeInOut").SendMessage("FadeOut");
				Application.LoadLevel("Mainmenu");
			}
		}//end of inner else if
	}
	
	
	// Update is called once per frame
	public virtual void Update () {	
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				// The back key leaves for the main menu in every status; time is restored only
				// when paused.
				if(gameStatusCheck == 4){
					print("Back clicked");
					Time.timeScale = 1;
				}
				GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");							
				GameObject.Find("FadeInOut").SendMessage("FadeOut");
				Application.LoadLevel("Mainmenu");
			}
		}		
	}
}
