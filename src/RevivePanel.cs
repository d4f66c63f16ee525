/*
 * Shows a revive offer with a slider that drains from 1 to 0 over about five seconds, then cancels
 * the revive. BtnRevive plays ad type 2. ReviveOK and ReviceCancel hide the panel and report the
 * outcome to GameManager.
 */
using UnityEngine;
using System.Collections;

public class RevivePanel : MonoBehaviour {
	public UISlider reviveSlider;

	void Start () {
	}
	
	public void Show(){
		this.gameObject.SetActive(true);
		
		StartCoroutine(ShowProgress());
	}
	
	void OnDisable(){
		
		StopCoroutine(ShowProgress());
	}
	
	void BtnRevive(){
		
		SDKManager.Instance.PlayVideoAd(2);
	}
	
	void BtnCancel(){
		ReviceCancel();
	}
	
	public void ReviveOK(){
		this.gameObject.SetActive(false);
		GameManager.Instance.ReviveOK();
	}
	
	public void ReviceCancel(){
		this.gameObject.SetActive(false);
		GameManager.Instance.ReviveCancel();
	}
	
	
	IEnumerator ShowProgress(){
		
		reviveSlider.sliderValue = 1.0f;
		
		while(reviveSlider.sliderValue > 0.0f){
			// Each step removes 0.1/5 = 0.02 every 0.1 s. That gives 50 steps, or about 5 seconds,
			// though float rounding can add a step.
			reviveSlider.sliderValue -= (0.1f/5.0f);
			
			yield return new WaitForSeconds(0.1f);
		}
		
		this.gameObject.SetActive(false);
		GameManager.Instance.ReviveCancel();
	}
	
}
