using UnityEngine;

[System.Serializable]
public class ThrowController : MonoBehaviour {
	private GameObject forceBarControl;
	
	private int gameStatusCheck;
	private bool isPaperJustThrown;
	
	// Use this for initialization
	public virtual void Start () {
		forceBarControl = GetComponent<PlayerActivity>().forceBarControl;
	}
	
	public virtual void ChangeGameStatus(int num){
		gameStatusCheck = num;
	}
	
	public virtual void CheckPaperJustThrown(bool flag){
		isPaperJustThrown = flag;
	}
	
	//NGUI sends OnPress to the camera for a touch on the game field
	public virtual void OnPress(bool isPressed){
		bool canThrow = gameStatusCheck == 2 && !isPaperJustThrown;
		
		forceBarControl.SendMessage("MoveSliderContinously", isPressed && canThrow);
		
		if(!isPressed){
			if(canThrow){
				isPaperJustThrown = true;
				gameObject.SendMessage("ThrowObject");
			}
			forceBarControl.SendMessage("ResetValues");
		}
	}
}
