/*
 * Drives runs to the game-over screen through the Launch, StartRun, WinRun and Run helpers, then
 * checks what the end panel shows and what its buttons do: scores, banners, the free gift and its
 * cooldowns, the prize box draw and the screen capture. Run takes text commands such as "click
 * <path>", "wait <seconds>", "key" and "show", and returns the text they produced for the asserts
 * to search. PlayerPrefs outlast a call to Launch, so a test can rewrite a saved value, relaunch,
 * and check that the game reads it back.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class EndTests : GameTest
{
	[Fact]
	public void GameOverShowsTheScoresBannersAndButtons ()
	{
		Launch ();
		StartRun (false);
		// The score, the best score and the leaderboard post below all expect 5 after this wait
		// and the win.
		Run ("wait 5.5");
		WinRun ();
		string shown = Run ("show");
		Assert.Contains ("EndPanel/Score: 5", shown);
		Assert.Contains ("EndPanel/HighScore: Best: 5", shown);
		Assert.Contains ("EndPanel/BannerGift/Label: Free gift!", shown);
		// The best score is also stored under HighScore in PlayerPrefs, matching the "Best: 5"
		// text.
		Assert.Equal (5, PlayerPrefs.GetInt ("HighScore"));
		Assert.Contains ("leaderboard: YOUR_LEADERBOARD_ID 5", Run ("click EndPanel/ButtonRank"));
		Assert.Contains ("Icon.png]", Run ("click EndPanel/ButtonShare"));
		// The rewarded-ads button pays 200 coins; after it the coin tag appears, and the 200
		// reaches the menu count checked after the replay.
		Assert.Contains ("EndPanel/BannerAds/Label: You got 200", Run ("click EndPanel/ButtonAds", "show"));
		Assert.Contains ("EndPanel/CoinTag", Run ("show"));
		// Replays up to ten runs until the rate banner shows, so the test fails on the rate click
		// rather than looping forever if it never appears.
		for (int i = 0; i < 10 && !Run ("show").Contains ("BannerRate"); i++) {
			Run ("click EndPanel/BtnGameReplay", "wait 1");
			StartRun (false);
			WinRun ();
		}
		Assert.Contains ("open: store page", Run ("click EndPanel/BtnRate"));
		// Rating stores appraise = 1 and removes the rate button from the scene.
		Assert.Equal (1, PlayerPrefs.GetInt ("appraise"));
		Assert.Null (GameObject.Find ("BtnRate"));
		// The level is read before replaying so that the run started with Space can be checked to
		// show the same level.
		int level = GameManager.PlayerLevel;
		string replayed = Run ("click EndPanel/BtnGameReplay", "wait 1", "show");
		Assert.Contains ("MenuPanel/BtnMute", replayed);
		Assert.Contains ("Coins/Count: 200", replayed);
		Assert.Contains ("Level: Lv." + level, Run ("key Space", "show"));
	}

	[Fact]
	public void TheFreeGiftGivesCoinsAndRestartsItsCooldown ()
	{
		Launch ();
		// Sets the same appraise flag that the rate button stores in the first test, before any
		// run.
		PlayerPrefs.SetInt ("appraise", 1);
		StartRun (false);
		WinRun ();
		// The first free spin gives 100 coins and starts a cooldown of 3 minutes, the first step
		// of the sequence checked in the next test.
		Assert.Contains ("GiftPanel/Gift/Coins: 100@", Run ("click EndPanel/ButtonGift", "click GiftPanel/PrizeButton", "wait 1", "show"));
		Assert.Equal (100, GameManager.Coin);
		Assert.InRange (GameManager.Instance.GetTimeToNextSpin ().TotalMinutes, 2.9, 3);
		// While the cooldown runs, the end panel offers no gift banner.
		Assert.DoesNotContain ("BannerGift", Run ("click GiftPanel/PlayButton", "show"));

		// Backdates the last spin to 4 minutes ago in file-time ticks, past the 3-minute cooldown,
		// so the gift is offered again after the relaunch.
		PlayerPrefs.SetString ("LastFreeSpinDate", DateTime.UtcNow.AddMinutes (-4).ToFileTimeUtc ().ToString ());
		PlayerPrefs.Save ();
		Launch ();
		StartRun (false);
		WinRun ();
		Run ("click EndPanel/ButtonGift", "click GiftPanel/PrizeButton", "wait 1", "click GiftPanel/CloseButton");
		// The second spin pays between 120 and 144 coins on top of the first 100, and its cooldown
		// is the next step, 6 minutes.
		Assert.InRange (GameManager.Coin, 120, 144);
		Assert.InRange (GameManager.Instance.GetTimeToNextSpin ().TotalMinutes, 5.9, 6);
	}

	[Fact]
	public void SpinCooldownsGrowWithTheCountAndRestartWhenTheClockGoesBack ()
	{
		Launch ();
		GameManager gm = GameManager.Instance;
		// With no spin recorded, no wait is reported.
		Assert.Equal (0, gm.GetTimeToNextSpin ().TotalMinutes);
		// Each stamp advances the cooldown one step: 3, 6, 30, 60, 180 and 360 minutes, and the
		// repeated 360 shows it stays at the last step.
		foreach (int minutes in new[] { 3, 6, 30, 60, 180, 360, 360 }) {
			gm.SetLastFreeSpinDateAsNow ();
			Assert.InRange (gm.GetTimeToNextSpin ().TotalMinutes, minutes - 0.1, minutes);
		}
		// A stored date an hour in the future is read at launch as a clock gone back: the cooldown
		// restarts at the full 360 minutes, and the stored date is rewritten to within the last 5
		// seconds.
		PlayerPrefs.SetString ("LastFreeSpinDate", DateTime.UtcNow.AddHours (1).ToFileTimeUtc ().ToString ());
		PlayerPrefs.Save ();
		Launch ();
		Assert.InRange (GameManager.Instance.GetTimeToNextSpin ().TotalMinutes, 359.9, 360);
		Assert.InRange (long.Parse (PlayerPrefs.GetString ("LastFreeSpinDate")), DateTime.UtcNow.AddSeconds (-5).ToFileTimeUtc (), DateTime.UtcNow.ToFileTimeUtc ());
	}

	[Fact]
	public void ThePrizeBoxShowsWhenTheCoinsCoverItAndUnlocksADrawnShip ()
	{
		Launch ();
		PlayerPrefs.SetInt ("appraise", 1);
		StartRun (false);
		WinRun ();
		Run ("click EndPanel/ButtonGift", "click GiftPanel/PrizeButton", "wait 1");
		// After the gift's 100 coins, the end panel offers the prize box at 100 coins.
		Assert.Contains ("EndPanel/BannerPrize/Label: Prize box: 100 coins", Run ("click GiftPanel/PlayButton", "show"));
		Run ("click EndPanel/BtnGameReplay", "wait 1", "click MenuPanel/ButtonAddRocket");
		StartRun (false);
		WinRun ();
		Assert.DoesNotContain ("BannerPrize", Run ("show"));
		Run ("click EndPanel/BtnGameReplay", "wait 1", "click EveryDayPanel/ButtonGetDailyGift");
		StartRun (false);
		WinRun ();
		string drawn = Run ("click EndPanel/ButtonGacha", "click PrizePanel/PrizeButton", "wait 1", "show");
		// Coins implied by the asserts: 100 from the gift, spent to 0 by ButtonAddRocket, which
		// hides the banner, then 500 from the daily gift, less 100 per draw, giving 400 here and
		// 300 after the second draw.
		Assert.Equal (400, GameManager.Coin);
		// The first draw must give one of these ships as new, so the unlocked count becomes 2, the
		// starting ship plus the drawn one.
		Assert.Matches ("PrizePanel/Tip: new! (Canoe|Kayak|Sloop|Yacht|Trawler)", drawn);
		Assert.Equal (2, GameManager.Instance.GetUnlockCharacterNum ());
		// A second draw may repeat a ship ("Oh!") or give another new one.
		Assert.Matches ("PrizePanel/Tip: (new|Oh)! ", Run ("click PrizePanel/PrizeAgainButton", "wait 1", "show"));
		Assert.Equal (300, GameManager.Coin);
		Run ("click PrizePanel/PlayButton");
		// PlayButton switches to the drawn ship, so the current id is no longer the starting 001.
		Assert.NotEqual ("001", GameManager.mCurrentCharId);
		Assert.True (GameManager.Instance.IsUnLockById (GameManager.mCurrentCharId));
		Assert.Contains ("EndPanel/Score", Run ("click PrizePanel/CloseButton", "show"));
	}

	[Fact]
	public void TheScreenIsCapturedToAPngAndShared ()
	{
		Directory.CreateDirectory (dataPath);
		// A stale png in the data folder must be deleted by the launch.
		File.WriteAllBytes (Path.Combine (dataPath, "old.png"), new byte[1]);
		Launch ();
		Assert.False (File.Exists (Path.Combine (dataPath, "old.png")));
		// Bytes 1 to 3 of any PNG file spell "PNG", which is how the written files are checked.
		Assert.Equal ("PNG", System.Text.Encoding.ASCII.GetString (File.ReadAllBytes (Path.Combine (dataPath, "Icon.png")), 1, 3));
		UITexture photo = new GameObject ("Photo").AddComponent<UITexture> ();
		GameManager.Instance.CaptureScreen (photo);
		// The file is read only after the wait, so the capture is allowed to finish over later
		// frames rather than inside the call.
		Run ("wait 2");
		byte[] png = File.ReadAllBytes (Path.Combine (dataPath, "Share.png"));
		Assert.Equal ("PNG", System.Text.Encoding.ASCII.GetString (png, 1, 3));
		// The PNG width sits big-endian in bytes 16 to 19; only the low two bytes are compared, so
		// widths below 65536 are assumed.
		Assert.Equal (Screen.width, png [18] * 256 + png [19]);
		Assert.Equal (Screen.width, photo.mainTexture.width);
		GameManager.Instance.SharePhoto ();
		// Run with no commands returns the text the share call produced.
		Assert.Contains ("Share.png]", Run ());
	}
}
