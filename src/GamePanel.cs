/*
 * Runs the in-game display: level, drop counter, score, life icons and two mirrored rocket gauges.
 * On enable, the gauges empty and a coroutine refills them while rockets remain.
 * GameManager.CanRocket becomes true only when they are full. Whether the tutorial shows depends
 * on a saved flag.
 */
using UnityEngine;
using System.Collections;

public class GamePanel : MonoBehaviour {
	public GameObject[] mPlayerLifeTags;
	public UILabel mScoreLabel;
	public UILabel mSaveDropLabel;
	public UILabel mLevelLabel;
	public UILabel[] rocketNumLabel;
	public GameObject[] rocketEnableObj;
	public UISlider[] rocketSliders;
	public GameObject tutorialObj;

	void Start () {
		
	}
	
	void OnEnable () {
		mLevelLabel.text = Language.Get("GAMEPANEL_LV", true) + GameManager.PlayerLevel;
		UpdateSaveDropLabel();
		StartProgress();

		// The tutorial shows while the Tutorial preference is missing or 0.
		if (PlayerPrefs.GetInt("Tutorial", 0) <= 0) {
			tutorialObj.SetActive(true);
		} else {
			tutorialObj.SetActive(false);
		}


	}
	
	public void StartProgress() {
		// Rockets are blocked from the start of each charge; with no rockets left, no charge runs
		// and they stay blocked.
		GameManager.CanRocket = false;
		
		rocketEnableObj[0].SetActive(false);
		rocketEnableObj[1].SetActive(false);
		rocketSliders[0].sliderValue = 0.0f;
		rocketSliders[1].sliderValue = 0.0f;
		rocketNumLabel[0].text = GameManager.RocketNum + string.Empty;
		rocketNumLabel[1].text = GameManager.RocketNum + string.Empty;

		if(GameManager.RocketNum > 0) {
			StartCoroutine(ProgressRocket()); 
		}
	}
	
	private IEnumerator ProgressRocket() {
		float value = 0.0f;
		rocketSliders[0].sliderValue = value;
		rocketSliders[1].sliderValue = value;
		// Adding 0.005 every 0.1 seconds takes about 200 steps, roughly 20 seconds, before the
		// gauges snap to exactly 1 and rockets unlock.
		while (value < 1.0f) {
			value += 0.005f;
			rocketSliders[0].sliderValue = value;
			rocketSliders[1].sliderValue = value;
			yield return new WaitForSeconds(0.1f);
		}
		rocketSliders[0].sliderValue = 1.0f;
		rocketSliders[1].sliderValue = 1.0f;
		rocketEnableObj[0].SetActive(true);
		rocketEnableObj[1].SetActive(true);
		GameManager.CanRocket = true;
	}
	
	public void UpdateScoreLable(int score) {
		mScoreLabel.text = string.Empty + score;
	}

	public void UpdateSaveDropLabel(){
		// The target is level + 2, so at level 3 the label reads "n/5".
		mSaveDropLabel.text = GameManager.SaveDropNum + "/" + (GameManager.PlayerLevel + 2);
	}
	
	/// <summary>
	/// The first life icons up to the life count are on. An icon's parent TweenScale replays only
	/// when that icon changes state.
	/// </summary>
	public void UpdatePlayerLifeTag(int life) {
		for (int i = 0; i < mPlayerLifeTags.Length; i++) {
			if (i < life) {
				if (!mPlayerLifeTags[i].activeSelf) {
					mPlayerLifeTags[i].transform.parent.GetComponent<TweenScale>().Reset();
					mPlayerLifeTags[i].transform.parent.GetComponent<TweenScale>().enabled = true;
				}
				mPlayerLifeTags[i].SetActive(true);
			} else {
				if (mPlayerLifeTags[i].activeSelf) {
					mPlayerLifeTags[i].transform.parent.GetComponent<TweenScale>().Reset();
					mPlayerLifeTags[i].transform.parent.GetComponent<TweenScale>().enabled = true;
				}
				mPlayerLifeTags[i].SetActive(false);
			}
		}
	}
	
	public void Show() {
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}
	
	public void BtnGamePause() {
		GameManager.Instance.pausePanel.Show();
	}
	
	public void ButtonAddRocket() {
		GameManager.Instance.AddShipRocket();
	}
}
