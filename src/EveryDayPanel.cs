/*
 * Runs a seven-day login reward. Show reads the stored claim count and wraps it modulo 7 to get
 * today's place in the cycle. It marks earlier days as claimed and shows today's coin amount.
 * Claiming adds those coins, stores count + 1 and today's date, then closes the panel.
 */
using UnityEngine;

public class EveryDayPanel : MonoBehaviour {
	public GameObject[] everyDayGetIcons;
	public GameObject[] everyDayUnGetIcons;
	public UILabel getGiftLabelInfo;
	private int getGiftNums = 0;
	/// <summary>
	/// Coins for each day of the cycle, indexed by the wrapped claim count.
	/// </summary>
	private int[] giftNums = new int[] { 500, 500, 600, 600, 600, 800, 1000 };
	
	void Start () {
		
	}
	public void Show() {
		gameObject.SetActive(true);
		getGiftNums = PlayerPrefs.GetInt("GetDailyGiftNum", 0);
		// A stored count of 9 becomes 2, the third day, worth 600 coins.
		getGiftNums = getGiftNums % 7;
		UpdateDailyIcon();
	}
	
	private void UpdateDailyIcon() {
		for(int i = 0; i < everyDayGetIcons.Length; i++) {
			everyDayGetIcons[i].SetActive(false);
			everyDayUnGetIcons[i].SetActive(false);
		}
		for(int i = 0; i < everyDayGetIcons.Length; i++) {
			if(i < getGiftNums) {
				everyDayGetIcons[i].SetActive(true);
				everyDayUnGetIcons[i].SetActive(false);
			} else {
				everyDayGetIcons[i].SetActive(false);
				everyDayUnGetIcons[i].SetActive(true);
			}
		}
		getGiftLabelInfo.text = Language.Get("DAILYPANEL_TAP_GET", true) + giftNums[getGiftNums];
	
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}
	
	private void ButtonGetDailyGift() {
		GameManager.Instance.UpdateCoin(giftNums[getGiftNums]);
		SoundManager.Instance.PlaySoundByType(GameSoundType.UIOpenGift);
		// After the seventh day this stores 7, which the next Show wraps back to 0.
		getGiftNums++;
		PlayerPrefs.SetInt("GetDailyGiftNum", getGiftNums);
		System.DateTime today = System.DateTime.Now.Date;
		// The date is saved as a culture-formatted short date string.
		PlayerPrefs.SetString("GetDailyGiftDay", today.ToShortDateString());
		PlayerPrefs.Save();
		Hide();
	}
	
	private void ButtonClose() {
		Hide();
	}
}
