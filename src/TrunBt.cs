/*
 * Passes press state to the player: isLeft chooses TurnLeft or TurnRight, and any press hides the
 * tip object.
 */
using UnityEngine;

public class TrunBt : MonoBehaviour {

	public bool isLeft;
	public GameObject tipObj;
	
	void OnPress(bool isDown){
		if(tipObj != null){
			tipObj.SetActive(false);
		}
		if(isLeft){
			// isDown is true on press and false on release, so the turn lasts while the button is
			// held.
			GameManager.Instance.mPlayer.TurnLeft(isDown);
		}else{
			GameManager.Instance.mPlayer.TurnRight(isDown);
		}
	}
}
