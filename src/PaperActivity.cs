/*
 * A thrown paper that touches an object with MonkeyActivity tells that monkey and the main camera,
 * then leaves the scene.
 */
using UnityEngine;

[System.Serializable]
public class PaperActivity : MonoBehaviour {
	public virtual void OnCollisionEnter(Collision collision){
		if(collision.gameObject.GetComponent<MonkeyActivity>() != null){
			collision.gameObject.SendMessage("MonkeyHitByObject");
			Camera.main.gameObject.SendMessage("MonkeyHitByObject");
			Destroy(gameObject);
		}
	}
}
