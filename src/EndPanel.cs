/*
 * Runs the game-over screen. Show first hides every promo banner and moves it to x -1500. It then
 * writes the score, stores a new high score and submits it to the leaderboard. Next it decides
 * which banners slide in, saves, and may show an interstitial ad. The banner updates must run in
 * the order rate, ads, gift, prize, because later ones read flags set by earlier ones: the rate
 * banner suppresses all others, and the gift banner also suppresses the prize banner. The button
 * handlers hide the panel and hand over to other panels or SDK calls.
 */
using UnityEngine;

public class EndPanel : MonoBehaviour {
	public GameObject bannerAds;
	public GameObject bannerGift;
	public GameObject bannerPrize;
	public GameObject bannerRate;
	public UILabel scoreLabel;
	public UILabel highscoreLabel;
	public GameObject giftButton;
	public GameObject adsButton;
	public GameObject rateButton;
	public UILabel giftLable;
	public UILabel prizeLable;
	public UILabel adsLabel;
	public UILabel rateLabel;
	public GameObject coinTag;
	private bool showAds;
	private bool showPrize;
	private bool showGift;
	private bool showRate;
	void Start () {
		
	}

	public void Show() {
		bannerAds.SetActive(false);
		bannerGift.SetActive(false);
		bannerPrize.SetActive(false);
		bannerRate.SetActive(false);
		coinTag.SetActive(false);
		// Each banner starts off to the side; resetting and enabling its TweenPosition later
		// replays the slide-in from there.
		bannerAds.transform.position = new Vector3(-1500, bannerAds.transform.position.y);
		bannerGift.transform.position = new Vector3(-1500, bannerGift.transform.position.y);
		bannerPrize.transform.position = new Vector3(-1500, bannerPrize.transform.position.y);
		bannerRate.transform.position = new Vector3(-1500, bannerRate.transform.position.y);
		gameObject.SetActive(true);
        scoreLabel.text = GameManager.Score + string.Empty;
		// The high score changes only on a strictly greater score; it goes to PlayerPrefs here and
		// through SaveData below.
		if (GameManager.Score > GameManager.HighScore) {
			GameManager.HighScore = GameManager.Score;
			PlayerPrefs.SetInt("HighScore", GameManager.HighScore);
		}
		SDKManager.Instance.SendLeaderboard("YOUR_LEADERBOARD_ID", GameManager.HighScore);
		highscoreLabel.text = Language.Get("ENDPANEL_TOPSCORE", true) + GameManager.HighScore;

        UpdateRateBanner();
        UpdateAdsBanner();
        UpdateGiftBanner();
        UpdatePrizeBanner();
        GameManager.Instance.SaveData();
		// An interstitial needs more than one game played, no revive used, and at least
		// MinTimeToAllowNewAd seconds since the last ad; the timestamp then resets.
		if (GameManager.GameCount > 1 && !GameManager.Instance.hasRevive && Time.time >= GameManager.TimeLastAdFinished + GameManager.MinTimeToAllowNewAd) {
			SDKManager.Instance.ShowInterstitial();
			GameManager.TimeLastAdFinished = Time.time;
		}
	}
	
	private void UpdateRateBanner() {
		// Needs no earlier rating, a 3-in-10 roll (the integer Random.Range gives 0 to 9), and
		// fewer than 3 unlocked characters.
		if (PlayerPrefs.GetInt("appraise") == 0 && Random.Range(0, 10) < 3 && GameManager.Instance.GetUnlockCharacterNum() < 3) {
			showRate = true;
		} else {
			showRate = false;
		}
		rateLabel.text = Language.Get("ENDPANEL_RATEUS", true);
		if (showRate) {
			bannerRate.GetComponent<TweenPosition>().Reset();
			bannerRate.GetComponent<TweenPosition>().enabled = true;
			bannerRate.SetActive(true);
		}
	}
	
	private void UpdateAdsBanner() {
		// The ad button is switched back on here because PlayAdsSuccess hides it after a reward.
		if (CanPlayAds() && !showRate) {
			showAds = true;
			adsButton.SetActive(true);
		} else {
			showAds = false;
		}
		adsLabel.text = Language.Get("ENDPANEL_PLAYADS", true);
		if (showAds) {
			bannerAds.GetComponent<TweenPosition>().Reset();
			bannerAds.GetComponent<TweenPosition>().enabled = true;
			bannerAds.SetActive(true);
		}
	}
	
	private void UpdateGiftBanner() {
		// Shown once the spin timer has run out, unless the rate banner took the slot.
		if (GameManager.Instance.GetTimeToNextSpin().TotalSeconds <= 0 && !showRate) {
			showGift = true;
			giftButton.SetActive(true);
		} else {
			showGift = false;
		}
		giftLable.text = Language.Get("ENDPANEL_FREEGIFT", true);
		if (showGift) {
			bannerGift.GetComponent<TweenPosition>().Reset();
			bannerGift.GetComponent<TweenPosition>().enabled = true;
			bannerGift.SetActive(true);
		}
	}
	
	private void UpdatePrizeBanner() {
		// Shown when coins cover the gacha cost and neither the rate nor the gift banner is
		// showing.
		if (GameManager.Coin >= GameManager.mGachaGold && !showRate && !showGift) {
			showPrize = true;
		} else {
			showPrize = false;
		}
		prizeLable.text = Language.Get("ENDPANEL_GACHA", true);
		if (showPrize) {
			bannerPrize.GetComponent<TweenPosition>().Reset();
			bannerPrize.GetComponent<TweenPosition>().enabled = true;
			bannerPrize.SetActive(true);
		}
	}
	
	
	private void BannerAnimFinish() {
		SoundManager.Instance.PlaySoundByType(GameSoundType.UIBanner);
	}
	
	private bool CanPlayAds() {
		return SDKManager.Instance.CanPlayVideoAd();
	}
	
	/// <summary>
	/// Grants 200 coins, replaces the ad button with the coin tag, and saves at once.
	/// </summary>
	public void PlayAdsSuccess() {
		GameManager.Instance.UpdateCoin(200);
		adsLabel.text = Language.Get("ENDPANEL_GETCOIN", true) + 200;
		adsButton.SetActive(false);
		coinTag.SetActive(true);
		GameManager.Instance.SaveData();
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}
	
	public void BtnGameReplay() {
		Hide();
		GameManager.Instance.GameReset();
	}
	
	public void ButtonGacha() {
		Hide();
		GameManager.Instance.prizePanel.Show();
	}
	
	public void ButtonGift() {
		Hide();
		GameManager.Instance.giftPanel.Show();
	}
	
	public void ButtonAds() {
		SDKManager.Instance.PlayVideoAd(0);
	}

	public void BtnRate() {

			SDKManager.Instance.RateGame();
			rateButton.SetActive(false);
			// The appraise flag set here blocks the rate banner in every later UpdateRateBanner.
			PlayerPrefs.SetInt("appraise", 1);
			PlayerPrefs.Save();
	}

	public void ButtonRank() {
		SDKManager.Instance.ShowLeaderboards();

	}
	public void ButtonShare() {
		string link = "https://play.google.com/store/apps/details?id=com.meltavik.surfervsshark";

		// The icon path is built under persistentDataPath and passed along with the high-score
		// text and store link.
		string pic = System.IO.Path.Combine(Application.persistentDataPath, "Icon.png");
		SDKManager.Instance.DF_ShareWithPic("Surfer VS Shark! Top is " + GameManager.HighScore, link, pic);

	}
}
