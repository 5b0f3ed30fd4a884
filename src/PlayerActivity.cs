/*
 * Handles the player side of gameplay: throwing, score display and the banana count. Start reads
 * the settings component, adjusts the force bar on narrow screens and, after one second, sizes the
 * labels and shows the stored score. ThrowObject spawns a projectile whose force comes from the
 * stored force value, then re-enables throwing by message. CountBananas recounts the visible
 * basket bananas and ends the game at zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerActivity : MonoBehaviour {
	
	private SettingsGame settingsGO;
	public GameObject forceBarControl;
	
	public GameObject objectToThrow;
	public GameObject throwPoint;
	
	public GUIStyle pScoreStyle;
	private string pScoreStr;
	public GUIStyle pBananaStyle;
	private int pBanana;
	
	public GameObject[] availableBananas;
	
	// Use this for initialization
	public virtual IEnumerator Start () {	
		settingsGO = GameObject.Find("__SettingsGame").GetComponent<SettingsGame>();
		
		// On screens narrower than 900 pixels, the force bar is moved to a local y of -20.
		if(Screen.width < 900){
			Vector3 forceBarPosition = forceBarControl.transform.localPosition;
			forceBarPosition.y = -20;
			forceBarControl.transform.localPosition = forceBarPosition;
		}
		
		// Until this wait ends, OnGUI shows an empty score and a banana count of 0.
		yield return new WaitForSeconds(1);
		
		if(Screen.width > 1100)
			pScoreStyle.contentOffset = new Vector2(0, -3);
		pScoreStyle.fontSize = Screen.width / 30;		
		pBananaStyle.fontSize = Screen.width / 20;
		
		pScoreStr = "Score\n"+settingsGO.GetGameScore().ToString();
		// The starting count is fixed at six rather than counted.
		pBanana = 6;
	}
	
	public virtual void ThrowObject(){
		GameObject instObject = Instantiate(objectToThrow, throwPoint.transform.position, throwPoint.transform.rotation) as GameObject;
			
		float forceValue = settingsGO.GetForceValue();
			
		// Force grows linearly with the stored value; for example, 0.5 gives 7300 + 0.5 * 1100 =
		// 7850 along the throw point's forward axis.
		if(forceValue > 6)
			instObject.rigidbody.AddForce(throwPoint.transform.forward*(8500+forceValue*2200));
		else
			instObject.rigidbody.AddForce(throwPoint.transform.forward*(7300+forceValue*1100));
		
		//EnableThrowButton
		Invoke("EnableThrowButton", 0.8f);
	}
	
	public virtual void EnableThrowButton(){
		// Fires 0.8 seconds after each throw. It sends CheckPaperJustThrown false to this object's
		// components.
		gameObject.SendMessage("CheckPaperJustThrown", false);
	}
	
	public virtual void MonkeyHitByObject(){
		// Adds 100 through the settings object, then reads the score back so the label matches the
		// stored value.
		GameObject.Find("__SettingsGame").SendMessage("SetGameScore", (settingsGO.GetGameScore()+100));
		pScoreStr = "Score\n"+settingsGO.GetGameScore().ToString();
	}
	
	public virtual void CountBananas(){		
		// Bananas a monkey holds are hidden in the basket, so they no longer count here.
		int bananaCount = 0;
		for(int i=availableBananas.Length-1; i >= 0; i--){
			if(availableBananas[i].activeInHierarchy && availableBananas[i].renderer.enabled == true)
				bananaCount++;
		}
		
		//Adjustment for multiple Calls
		if(bananaCount <= 0)
			bananaCount = 0;
		
		// A count of zero ends the game through ChangeScene, which sets status 5 first.
		pBanana = bananaCount;
		
		if(pBanana <= 0)
			ChangeScene("GameOver");
	}
	
	public virtual void ChangeScene(string scene){
		if(scene.Equals("GameOver"))
			GameObject.Find("__SettingsGame").SendMessage("SetGameStatus", 5);
		
		GameObject.Find("__SoundsGame").SendMessage("PlayButtonClickSound");			
		GameObject.Find("FadeInOut").SendMessage("FadeOut");
		Application.LoadLevel(scene);
	}
	
	public virtual void OnGUI(){
	
		GUI.Label(new Rect(Screen.width/24f, Screen.height/5, Screen.width/7.8f, Screen.width/7.8f), pBanana.ToString(), pBananaStyle);
		
		GUI.Label(new Rect(Screen.width - Screen.width/5.2f, Screen.height/20, Screen.width/5.8f, Screen.width/7.8f), pScoreStr, pScoreStyle);
	}
}
