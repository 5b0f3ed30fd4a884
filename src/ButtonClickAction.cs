using UnityEngine;

[System.Serializable]
public class ButtonClickAction : MonoBehaviour {
	// Use this for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {	
	}
	
	/// <summary>
	/// Any click on this component returns to the Mainmenu scene.
	/// </summary>
	public virtual void OnClick(){
		Application.LoadLevel("Mainmenu");
	}
}
