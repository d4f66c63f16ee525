/*
 * Exercises the main menu through scripted clicks: the daily gift and its weekly table, mute and
 * vibrate, the new-ship popup, the ship panel, settings pages, paid purchases and restores, saved
 * ships, Arabic text and the recording panel. Purchases succeed only after Billing.MarkPaid has
 * been called with the product id that the first attempt printed.
 */
using System;
using System.Text.RegularExpressions;
using Services;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void DailyGiftOpensOnTheFirstLaunchOfADayAndIsTakenOnce ()
	{
		Launch ();
		// Closing the daily gift panel does not take the gift, so the next launch offers it again,
		// while taking it hides the panel for the rest of the day.
		Run ("click EveryDayPanel/ButtonClose");
		Assert.DoesNotContain ("EveryDayPanel", Run ("show"));
		Launch ();
		Assert.Contains ("EveryDayPanel/Info: Tap to get 500", Run ("show"));
		Run ("click EveryDayPanel/ButtonGetDailyGift");
		Launch ();
		string shown = Run ("show");
		Assert.DoesNotContain ("EveryDayPanel", shown);
		Assert.Contains ("Coins/Count: 500", shown);
	}

	[Fact]
	public void DailyGiftsFollowTheWeekThenStartAgain ()
	{
		int coins = 0;
		// The gift table for consecutive days is 500, 500, 600, 600, 600, 800 and 1000, and the
		// eighth day starts again at 500; coins add up across launches, so the last expected total
		// is 5100.
		foreach (int gift in new[] { 500, 500, 600, 600, 600, 800, 1000, 500 }) {
			Application.persistentDataPath = dataPath;
			// Marking yesterday as the last gift day makes every launch in the loop the first
			// launch of a new day.
			PlayerPrefs.SetString ("GetDailyGiftDay", DateTime.Now.Date.AddDays (-1).ToShortDateString ());
			PlayerPrefs.Save ();
			Launch ();
			Run ("click EveryDayPanel/ButtonGetDailyGift");
			Assert.Equal (coins += gift, GameManager.Coin);
		}
	}

	[Fact]
	public void MuteSilencesAndVibrationIsOneFlagForMenuAndSettings ()
	{
		Launch ();
		// While muted, clicks produce no "(sound:" output; after unmuting, the same clicks do.
		Assert.DoesNotContain ("(sound:", Run ("click MenuPanel/BtnMute", "click MenuPanel/ButtonAddRocket"));
		Run ("click MenuPanel/ButtonVibrate", "click MenuPanel/BtnSetting");
		Assert.Contains ("SettingPanel/ButtonVibrate: gbzd", Run ("show"));
		// Two toggles in settings leave vibration where the menu left it, and relaunching shows
		// the same sprite in the menu, so both panels share one saved flag.
		Run ("click SettingPanel/ButtonVibrate", "click SettingPanel/ButtonVibrate", "click SettingPanel/ButtonClose");
		Launch ();
		string shown = Run ("show");
		Assert.Contains ("MenuPanel/BtnMute: jy", shown);
		Assert.Contains ("MenuPanel/ButtonVibrate: gbzd", shown);
		// Mute is applied at launch as a listener volume of 0.
		Assert.Equal (0, AudioListener.volume);
		Assert.Contains ("(sound:", Run ("click MenuPanel/BtnMute", "click MenuPanel/ButtonAddRocket"));
	}

	[Fact]
	public void VideosUnlockAShipOfTheNewCharacterPopup ()
	{
		Launch ();
		Run ("click EveryDayPanel/ButtonClose", "click MenuPanel/ButtonGift");
		// The first tap on ship 003 plays a rewarded video and leaves one more to go; the second
		// tap unlocks it.
		string first = Run ("click MenuPanel/ButtonMap003", "show");
		Assert.Contains ("ad: rewarded video", first);
		Assert.Contains ("ButtonMap003/Videos: >1", first);
		Run ("click MenuPanel/ButtonMap003");
		Assert.Contains ("ButtonMap003/Unlocked: play", Run ("show"));
		// Buying the bundle fails until it is marked paid, so ship 006 stays locked.
		Assert.Contains ("not paid", Run ("click MenuPanel/BtnPurchaseNewChar"));
		Assert.False (GameManager.Instance.IsUnLockById ("006"));
		Run ("click MenuPanel/CloseNewCharTip");
		Assert.DoesNotContain ("NewCharTip", Run ("show"));
		// Once the ship is unlocked, tapping it in the reopened popup selects it.
		Run ("click MenuPanel/ButtonGift", "click MenuPanel/ButtonMap003");
		Assert.Contains ("ship 003", Run ("show"));
	}

	[Fact]
	public void CharacterPanelBrowsesBuysAndSelectsShips ()
	{
		Launch ();
		// The ship panel does not open while the new-ship popup is up.
		Run ("click EveryDayPanel/ButtonGetDailyGift", "click MenuPanel/ButtonGift", "click MenuPanel/BtnCharacter");
		Assert.False (GameManager.Instance.characterPanel.gameObject.activeSelf);
		Run ("click MenuPanel/CloseNewCharTip", "click MenuPanel/BtnCharacter");
		// Only 1 of the 6 ships is unlocked at the start.
		Assert.Contains ("CharacterPanel/Count: 1/6", Run ("show"));
		string locked = Run ("drag -300", "show");
		Assert.Contains ("CharacterPanel/Locked/Price: 300", locked);
		// A locked ship is drawn with the Unlit/Black shader.
		Assert.Equal ("Unlit/Black", GameObject.Find ("Char003(Clone)").GetComponent<Character> ().charMesh [0].material.shader.name);
		Run ("click CharacterPanel/CharacterSel");
		// Buying ship 003 at 300 takes the 500 from the daily gift down to 200.
		Assert.Equal (200, GameManager.Coin);
		Assert.Contains ("CharacterPanel/Count: 2/6", Run ("show"));
		// The next ship costs more than the 200 left, so the buy is refused with the wrong sound
		// and no coins are taken.
		Assert.Contains ("(sound: wrong)", Run ("drag -300", "click CharacterPanel/CharacterSel"));
		Assert.Equal (200, GameManager.Coin);
		Run ("drag 300", "click CharacterPanel/CharacterSel");
		Assert.Contains ("ship 003", Run ("show"));
		// Tapping the select button with the panel reopened closes it back to the menu.
		Run ("click MenuPanel/BtnCharacter", "click CharacterPanel/CharacterSel");
		Assert.Contains ("MenuPanel/BtnMute", Run ("show"));
	}

	[Fact]
	public void SettingsRestoreBuyAndOpenPages ()
	{
		Launch ();
		Run ("click EveryDayPanel/ButtonClose", "click MenuPanel/BtnSetting");
		string said = Run ("click SettingPanel/ButtonRestore", "click SettingPanel/ButtonRemoveAds", "click SettingPanel/BtnTermsOfService",
			"click SettingPanel/BtnPrivacyPolicy", "click SettingPanel/ButtonMail", "click SettingPanel/ButtonClose", "show");
		Assert.Contains ("restore, 0 found", said);
		Assert.Contains ("not paid", said);
		Assert.Contains ("tos.html", said);
		Assert.Contains ("privacy.html", said);
		Assert.Contains ("mail: to support", said);
		Assert.Contains ("MenuPanel/BtnMute", said);
	}

	[Fact]
	public void PaidPurchasesAndRestoresUnlockWhatTheyBought ()
	{
		Launch ();
		StartRun (false);
		Assert.Contains ("ad: interstitial", Run ("click GamePanel/BtnGamePause"));
		Launch ();
		Run ("click MenuPanel/BtnSetting");
		// The product id is read from the refused attempt, then marked paid, so the second click
		// completes the purchase.
		string vip = Regex.Match (Run ("click SettingPanel/ButtonRemoveAds"), @"purchase (\S+): not paid").Groups [1].Value;
		Billing.MarkPaid (vip);
		Run ("click SettingPanel/ButtonRemoveAds", "click SettingPanel/ButtonClose");
		StartRun (false);
		// After remove-ads is bought, pausing no longer shows an interstitial ad.
		Assert.DoesNotContain ("ad: interstitial", Run ("click GamePanel/BtnGamePause"));

		Launch ();
		Run ("click MenuPanel/ButtonGift");
		string combo = Regex.Match (Run ("click MenuPanel/BtnPurchaseNewChar"), @"purchase (\S+): not paid").Groups [1].Value;
		Billing.MarkPaid (combo);
		Run ("click MenuPanel/BtnPurchaseNewChar", "wait 0.1");
		// The paid bundle gives 1000 coins, unlocks ships 006 and 010, and selects 006.
		Assert.Equal (1000, GameManager.Coin);
		Assert.True (GameManager.Instance.IsUnLockById ("006") && GameManager.Instance.IsUnLockById ("010"));
		Assert.Contains ("ship 006", Run ("show"));

		Billing.MarkPaid ("ship007");
		Run ("click MenuPanel/BtnCharacter", "click CharacterPanel/ButtonClose", "click MenuPanel/BtnSetting", "click SettingPanel/ButtonRestore");
		// Restore unlocks a ship whose product was marked paid without a purchase click.
		Assert.True (GameManager.Instance.IsUnLockById ("007"));
	}

	[Fact]
	public void SavedCharactersAreReadBackOverTheDefaults ()
	{
		Application.persistentDataPath = dataPath;
		// Saved ships use "id,unlocked" pairs joined by ';'; they are merged over the default
		// list, so 001 stays unlocked, 003 makes the count 2, and the list saved again also holds
		// default entries such as 010.
		PlayerPrefs.SetString ("Characters", "003,True;005,False");
		PlayerPrefs.Save ();
		Launch ();
		Assert.Equal (2, GameManager.Instance.GetUnlockCharacterNum ());
		Assert.True (GameManager.Instance.IsUnLockById ("001"));
		Assert.Contains ("010,False", PlayerPrefs.GetString ("Characters"));
		Assert.Contains ("003,True", PlayerPrefs.GetString ("Characters"));
	}

	[Fact]
	public void ArabicTextIsShapedAndInVisualOrder ()
	{
		Launch ();
		string shown = Run ("show");
		// The expected strings hold Arabic presentation-form letters in reversed order, ready for
		// left-to-right display.
		Assert.Contains ("ArabicText/Title3d: ٣ ﻦﻴﺣﺎﺒﺴﻟﺍ ﺬﻘﻧﺃ", shown);
		Assert.Contains ("ArabicText/TitleGUI: ﺵﺮﻘﻟﺍ ﺔﻜﻤﺳ", shown);
		Assert.Contains ("Will appear correctly as: | ﻢﻟﺎﻌﻟﺎﺑ ﺎﺒﺣﺮﻣ", shown);
	}

	[Fact]
	public void EveryPlayPanelShowsTheRecordState ()
	{
		Launch ();
		Assert.Contains ("EveryPlayPanel/ButtonEPRecordStartStop: ButtonIcons_35", Run ("click EveryDayPanel/ButtonClose", "click MenuPanel/BtnEveryPlay", "show"));
		// The recording panel does not show a share button at this point.
		Assert.Null (GameObject.Find ("ButtonEPShare"));
		string back = Run ("click EveryPlayPanel/ButtonEPRecordStartStop", "click EveryPlayPanel/ButtonClose", "show");
		Assert.DoesNotContain ("EveryPlayPanel", back);
		Assert.Contains ("MenuPanel/BtnMute", back);
	}
}
