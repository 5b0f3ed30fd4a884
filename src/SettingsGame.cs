/*
 * Keeps the session's score, status and throw force in fields, and music, sound and high score in
 * PlayerPrefs, where music and sound read as on (1) until set.
 */
using UnityEngine;

[System.Serializable]
public class SettingsGame : MonoBehaviour {
	private int gameStatus;
	private int gameScore;
	private float forceValue;
	
	public virtual int GetMusicOn(){
		return PlayerPrefs.GetInt("MusicOn", 1);
	}
	
	public virtual void SetMusicOn(int value){
		PlayerPrefs.SetInt("MusicOn", value);
	}
	
	public virtual int GetSoundOn(){
		return PlayerPrefs.GetInt("SoundOn", 1);
	}
	
	public virtual void SetSoundOn(int value){
		PlayerPrefs.SetInt("SoundOn", value);
	}
	
	public virtual int GetGameHighScore(){
		return PlayerPrefs.GetInt("GameHighScore", 0);
	}
	
	public virtual void SetGameStatus(int status){
		gameStatus = status;
	}
	
	public virtual int GetGameScore(){
		return gameScore;
	}
	
	public virtual void SetGameScore(int score){
		gameScore = score;
		// The high score is written only when beaten: with 7 stored, a score of 9 is saved and a
		// later 4 leaves it at 9.
		if(gameScore > GetGameHighScore())
			PlayerPrefs.SetInt("GameHighScore", gameScore);
	}
	
	public virtual float GetForceValue(){
		return forceValue;
	}
	
	public virtual void SetForceValue(float value){
		forceValue = value;
	}
}
