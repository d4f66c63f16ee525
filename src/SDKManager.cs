using UnityEngine;
using Services;

/// <summary>
/// Bridge to the ad, billing, leaderboard and share services. Each result goes back to the script
/// that waits for it: a video by the number it was played with, a paid purchase by its number, a
/// restored product to the character panel.
/// </summary>
public class SDKManager
{
	public static SDKManager Instance = new SDKManager ();

	public void InitSDK ()
	{
		// The services stand ready; there is nothing to set up.
	}

	public bool CanPlayVideoAd ()
	{
		return Ads.VideoReady;
	}

	/// <summary>
	/// 0: end panel coins, 1: game coins, 2: revive, 3: a ship of the new-character popup.
	/// </summary>
	public void PlayVideoAd (int type)
	{
		Ads.ShowVideo (() => {
			if (type == 0) {
				GameManager.Instance.endPanel.PlayAdsSuccess ();
			} else if (type == 1) {
				GameManager.Instance.PlayAdsSuccess ();
			} else if (type == 2) {
				GameManager.Instance.revivePanel.ReviveOK ();
			} else if (type == 3) {
				GameManager.Instance.menuPanel.PlayAdsSuccess ();
			}
		});
	}

	public void ShowInterstitial ()
	{
		// The vip purchase removes the ads.
		if (PlayerPrefs.GetInt ("meltavik_vip", 0) > 0) {
			return;
		}
		Ads.ShowInterstitial ();
	}

	/// <summary>
	/// 0: remove ads (GameManager), 1: the ship pack of the new-character popup (MenuPanel).
	/// </summary>
	public void Purchase (string iapId, bool consumable, int type)
	{
		Billing.Purchase (iapId, id => {
			if (type == 0) {
				GameManager.Instance.PurchaseVIPOK (id);
			} else if (type == 1) {
				GameManager.Instance.menuPanel.PurchaseOK (id);
			}
		});
	}

	public void ResortProduct ()
	{
		Billing.Restore (id => GameManager.Instance.characterPanel.RestoreOK (id));
	}

	public void SendLeaderboard (string boardId, int score)
	{
		Leaderboard.Report (boardId, score);
	}

	public void ShowLeaderboards ()
	{
		Leaderboard.Show ();
	}

	public void RateGame ()
	{
		Share.OpenStorePage ();
	}

	public void DF_ShareWithPic (string text, string link, string picPath)
	{
		Share.ShareWithPicture (text, link, picPath);
	}

	public void sendHelpToEmail ()
	{
		Share.SendMail ("Help");
	}
}
