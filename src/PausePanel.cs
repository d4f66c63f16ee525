/*
 * Pauses the game by setting timeScale to 0, shows the resume and ad buttons, and requests an
 * interstitial. BtnUnPause starts the unPause coroutine by name. That coroutine hides the buttons,
 * counts 3, 2, 1 with one real-time second per number, then restores timeScale to 1 and hides the
 * panel.
 */
using UnityEngine;
using System.Collections;

public class PausePanel : MonoBehaviour {
	public UIButton unPauseButton; 
	public UIButton adsButton;
	public UILabel unPauseLable;
	public UILabel pauseLable; 
	
	void Start () {
		
	}
	
	public void Show(){
		Time.timeScale = 0.0f;
		unPauseButton.gameObject.SetActive(true);
		adsButton.gameObject.SetActive(true);
		unPauseLable.gameObject.SetActive(false);
		
		this.gameObject.SetActive(true);
		
		pauseLable.gameObject.SetActive(true);
		
		SDKManager.Instance.ShowInterstitial();
	}
	
	void BtnUnPause(){
		Debug.Log("unPause");
		StartCoroutine("unPause");
	}
	
	public void BtnAds(){
		SDKManager.Instance.PlayVideoAd(1);
	}
	
	//继续游戏
	IEnumerator unPause(){
		// The buttons hide during the countdown, so they cannot be pressed again until the panel
		// is shown again.
		unPauseButton.gameObject.SetActive(false);
		adsButton.gameObject.SetActive(false);
		unPauseLable.gameObject.SetActive(true);
		pauseLable.gameObject.SetActive(false);
		
		
		unPauseLable.text = "3";
		// The wait uses realtimeSinceStartup because timeScale is 0, and a WaitForSeconds wait
		// runs on scaled time that would not advance. Coroutines still resume every frame through
		// yield return 0.
		float pauseEndTime = Time.realtimeSinceStartup + 1.0f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
		unPauseLable.text = "2";
		
		pauseEndTime = Time.realtimeSinceStartup + 1.0f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
		unPauseLable.text = "1";
		
		pauseEndTime = Time.realtimeSinceStartup + 1.0f;
        while (Time.realtimeSinceStartup < pauseEndTime)
        {
            yield return 0;
        }
		Time.timeScale = 1.0f;
		this.gameObject.SetActive(false);
	}
}
