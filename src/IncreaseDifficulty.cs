/*
 * Thirty seconds after the component starts, one scheduled check switches on a single inactive
 * object from difficultMonkeys; nothing in this file repeats the check.
 */
using UnityEngine;

[System.Serializable]
public class IncreaseDifficulty : MonoBehaviour {	
	public GameObject[] difficultMonkeys;

	// Use this for initialization
	public virtual void Start () {
		Invoke("CheckAvailableDifficultMonkeys", 30);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}
	
	public virtual void CheckAvailableDifficultMonkeys(){
		// The scan runs from the last index down and stops at the first inactive entry, so higher
		// indices are enabled first; if all are already active, nothing changes.
		for(int i = difficultMonkeys.Length - 1; i >= 0; i--){
			if(difficultMonkeys[i].activeInHierarchy == false){
				print("Increasing Difficulty (20 to 8): "+i);
				difficultMonkeys[i].SetActive(true);
				break;
			}
		}
	}
}
