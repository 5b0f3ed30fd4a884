/*
 * Draws the main menu with immediate-mode GUI. On start it reads music, sound and high-score
 * values from the SettingsGame component, sets the game status to zero and starts music. Every
 * OnGUI pass draws the buttons and toggles. Buttons send sound and fade messages to named scene
 * objects before loading a scene or quitting, and toggles write changes back through the settings
 * object by message.
 */
using UnityEngine;

[System.Serializable]
public class Mainmenu : MonoBehaviour {
	
	/// <summary>
	/// Cached in Start and used only there for reads; all writes go through SendMessage on the same
	/// named object.
	/// </summary>
	private SettingsGame settingsGO;
	
	public GUIStyle btnPlay;
	public GUIStyle btnMoreGames;
	public GUIStyle btnInfo;
	public GUIStyle btnExit;
	
	public GUIStyle lblGameHighScoreMsg;
	private int gameHighScore;
	
	public GUIStyle btnMusic;
	public GUIStyle btnSound;
	private bool isMusicOn = true;
	private bool isSoundOn = true;
	
	public Texture informationButtonTexture;
	
	// Use this for initialization
	public virtual void Start () {
	settingsGO = GameObject.Find("__SettingsGame").GetComponent<SettingsGame>();
			
		GameObject.Find("__SettingsGame").SendMessage("SetGameStatus", 0);
		GameObject.Find("__MusicGame").SendMessage("PlayMusic", 1);
		
		// Music counts as on only for a stored value of exactly 1, while sound counts as on for
		// any non-zero value, so a stored 2 turns sound on but music off.
		isMusicOn = (settingsGO.GetMusicOn() == 1) ? true : false;
		isSoundOn = (settingsGO.GetSoundOn() != 0) ? true : false;
		
		// Font size scales with screen width, for example 1100 pixels wide gives 1100 / 22 = 50.
		lblGameHighScoreMsg.fontSize =  Screen.width / 22;
		gameHighScore = settingsGO.GetGameHighScore();
		
		GameObject.Find("GoogleMobileAdsObj").SendMessage("ShowInterstitial");
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");			
				GameObject.Find("FadeInOut").SendMessage("FadeOut");
				Application.Quit();
			}
		}		
	}
	
	public virtual void OnGUI () {	
		// Scores of 10 or less show no label, so a first run with a zero score shows nothing.
		if(gameHighScore > 10)
			GUI.Label (new Rect (Screen.width/36, Screen.height/38f, Screen.width/4, Screen.height/6.5f), "Highscore\n"+gameHighScore.ToString(), lblGameHighScoreMsg);
		
		//Buttons
		if (GUI.Button (new Rect (Screen.width/1.73f, Screen.height/5.5f, Screen.width/3.5f, Screen.width/3.5f), "", btnPlay)) {
			GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");		
			GameObject.Find("FadeInOut").SendMessage("FadeOut");
			Application.LoadLevel("Loading");		
		}
			
		// Size is a fraction of width for both sides, so the button stays square whatever the
		// aspect ratio.
		if (GUI.Button (new Rect (Screen.width/280f, Screen.height/1.72f, Screen.width/5.8f, Screen.width/5.8f), "", btnMoreGames)) {
			GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");		
			
			if(Application.platform == RuntimePlatform.Android)
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
			else
				Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
		}
			
		// The exit button is drawn, and so can be clicked, only on Android.
		if(Application.platform == RuntimePlatform.Android)
				if (GUI.Button (new Rect (Screen.width-(Screen.width/6.32f),Screen.height/1.44f, Screen.width/6.5f, Screen.width/7.6f), "", btnExit)) {
				GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");
				GameObject.Find("FadeInOut").SendMessage("FadeOut");
				Application.Quit();
			}
			
		
		//Toggle Buttons
		//Music
		var isMusicToggledOn = GUI.Toggle (new Rect (Screen.width-Screen.width/7.8f,Screen.height/3.5f, Screen.width/9, Screen.width/9), isMusicOn, "", btnMusic);
		// GUI.Toggle returns the toggle's state for this pass; comparing it with the cached value
		// means settings and music messages go out once per click, not every frame.
		if(isMusicToggledOn != isMusicOn){
			if(isMusicToggledOn == true){
				GameObject.Find("__SettingsGame").SendMessage("SetMusicOn", 1);
				GameObject.Find("__MusicGame").SendMessage("ToggleMusic", true);
			}
			else{
				GameObject.Find("__SettingsGame").SendMessage("SetMusicOn", 0);
				GameObject.Find("__MusicGame").SendMessage("ToggleMusic", false);
			}
			
			isMusicOn = isMusicToggledOn;
		}
		
		//Sound
		var isSoundToggledOn = GUI.Toggle (new Rect (Screen.width-Screen.width/7.8f,Screen.height/10.2f, Screen.width/9, Screen.width/9), isSoundOn, "", btnSound);
		// Unlike music, only the stored setting changes here; no sound object is told directly.
		if(isSoundToggledOn != isSoundOn){
			if(isSoundToggledOn == true)
				GameObject.Find("__SettingsGame").SendMessage("SetSoundOn", 1);
			else
				GameObject.Find("__SettingsGame").SendMessage("SetSoundOn", 0);
				
			isSoundOn = isSoundToggledOn;
		}
		
		//Information
		if (GUI.RepeatButton (new Rect (Screen.width-Screen.width/7.8f,Screen.height/2.1f, Screen.width/9, Screen.width/9), "", btnInfo)) {
			// RepeatButton reports true only while it is held, so the full-screen information
			// texture shows just while the button stays pressed.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), informationButtonTexture);
		}
	}
}
