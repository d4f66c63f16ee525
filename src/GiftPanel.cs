/*
 * Runs a free-gift box. OnEnable resets the box, light and buttons. PrizeButton opens the box and,
 * 0.8 seconds later, SplashEffect plays the splash and calls RandPrize. RandPrize grants coins,
 * records the spin time and swaps the pre-open button for the post-open one. The play and close
 * buttons both return to the end panel.
 */
using UnityEngine;

public class GiftPanel : MonoBehaviour {
	public GameObject prizeLight;
	public GameObject prizeBoxAncthor;
	public GameObject effect;
	public PrizeBox prizeBox;
	public GameObject BtnPre;
	public GameObject BtnBehind;
	public GameObject giftContent;
	public UILabel giftLabel;
	public UILabel buttomTip;
	public TweenAlpha splash;
	void Start () {
	
	}
	public void Show() {
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}
	void OnEnable () {
		effect.SetActive(false);
		prizeBox.gameObject.SetActive(true);
		prizeLight.SetActive(true);
		prizeBoxAncthor.SetActive(true);
		giftContent.SetActive(false);
		splash.enabled = false;
		splash.gameObject.SetActive(false);
		BtnPre.SetActive(true);
		BtnBehind.SetActive(false);
		buttomTip.gameObject.SetActive(false);
	}
	
	void OnDisable () {
		if (prizeLight) {
			prizeLight.SetActive(false);
		}
		if (prizeBoxAncthor) {
			prizeBoxAncthor.SetActive(false);
		}
		if (effect) {
			effect.SetActive(false);
		}
	}
	
	void Update() {
		if (Input.GetMouseButtonDown(0) && !prizeBox.open) {
		}
	}
	
	private void SplashEffect() {
		splash.gameObject.SetActive(true);
		splash.enabled = true;
		splash.Reset();
		RandPrize();
	}
	
	private void RandPrize() {
		effect.SetActive(true);
		int coin = 30;
		// The first gift ever (PrizeStage 0) pays mGachaGold. Later gifts pay 20 to 44 coins,
		// since the integer Random.Range excludes its upper bound.
		int prizeStage = PlayerPrefs.GetInt("PrizeStage", 0);
		if (prizeStage == 0) {
			coin = GameManager.mGachaGold;
		} else {
			coin = Random.Range(20, 45);
		}
		// The stage only ever grows; only the difference between 0 and non-zero changes the
		// payout.
		prizeStage += 1;
		GameManager.Instance.UpdateCoin(coin);
		giftLabel.text = coin + "@";
		giftContent.SetActive(true);
		giftContent.GetComponent<TweenScale>().Reset();
		giftContent.GetComponent<TweenScale>().enabled = true;
		PlayerPrefs.SetInt("PrizeStage", prizeStage);
		PlayerPrefs.Save();
		GameManager.Instance.SetLastFreeSpinDateAsNow();
		buttomTip.gameObject.SetActive(true);
		SoundManager.Instance.PlaySoundByType(GameSoundType.UIOpenGift);
		BtnPre.SetActive(false);
		BtnBehind.SetActive(true);
	}
	
	private void PrizeButton() {
		// The open check keeps repeated taps from opening the box and granting coins twice.
		if (!prizeBox.open) {
			prizeBox.OpenBox();
			Invoke("SplashEffect", 0.8f);
		}
	}
	
	private void PlayButton() {
		gameObject.SetActive(false);
		GameManager.Instance.endPanel.Show();
	}
	
	private void CloseButton() {
		gameObject.SetActive(false);
		GameManager.Instance.endPanel.Show();
	}
}
