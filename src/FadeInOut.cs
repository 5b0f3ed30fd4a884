/*
 * FadeOut makes the full-screen fade texture opaque; Update then lowers its alpha by deltaTime, so
 * it clears after one second of scaled time, while OnGUI draws it.
 */
using UnityEngine;

[System.Serializable]
public class FadeInOut : MonoBehaviour {
	public Texture fadeTexture;
	private float alpha;
	
	public virtual void FadeOut(){
		alpha = 1;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if(alpha > 0)
			alpha -= Time.deltaTime;
	}
	
	public virtual void OnGUI () {
		if(alpha > 0){
			GUI.color = new Color(1, 1, 1, alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
			GUI.color = new Color(1, 1, 1, 1);
		}
	}
}
