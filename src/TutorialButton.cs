/*
 * Steps through a three-page tutorial on each press. After the last page, it hides the tutorial
 * and stores Tutorial=1 in PlayerPrefs.
 */
using UnityEngine;

public class TutorialButton : MonoBehaviour {
	public GameObject tutorialObj;
	public GameObject tutorialStep1;
	public GameObject tutorialStep2;
	public GameObject tutorialStep3;
	
	/// <summary>
	/// Because tutorial is static, every TutorialButton shares the progress, and it survives scene
	/// loads for the session. It stops at 2, and from then on each press runs the closing step.
	/// </summary>
	private static int tutorial = 0;
	
	void OnPress(bool isDown){
		if(isDown){
			if(tutorial == 0){
				tutorialStep1.SetActive(false);
				tutorialStep2.SetActive(true);
				tutorialStep3.SetActive(false);
				tutorial ++;
			}else if(tutorial == 1){
				tutorialStep1.SetActive(false);
				tutorialStep2.SetActive(false);
				tutorialStep3.SetActive(true);
				tutorial ++;
			}else if(tutorial == 2){
				// Step 1 is re-enabled here, so the first page shows if tutorialObj is activated
				// again.
				tutorialObj.SetActive(false);
				tutorialStep1.SetActive(true);
				tutorialStep2.SetActive(false);
				tutorialStep3.SetActive(false);
				
				PlayerPrefs.SetInt("Tutorial",1);
				PlayerPrefs.Save();
			}
		}
	}
	
}
