/*
 * Checks that daily gift coins and the mute and vibrate toggles set in one launch are read back at
 * the next, together with what that second launch shows first.
 */
using UnityEngine;
using Xunit;

public class LaunchTests : GameTest
{
	[Fact]
	public void SavedCoinsAndSettingsAreReadBackAtTheNextLaunch ()
	{
		Launch ();
		string first = Run ("show");
		Assert.Contains ("EveryDayPanel/Info: Tap to get 500", first);
		Assert.DoesNotContain ("NewCharTip", first);
		Run ("click EveryDayPanel/ButtonGetDailyGift", "click MenuPanel/BtnMute", "click MenuPanel/ButtonVibrate");

		Launch ();
		string shown = Run ("wait 1", "show");
		Assert.Contains ("GameManager/Coins/Count: 500", shown);
		Assert.Contains ("MenuPanel/BtnMute: jy", shown);
		Assert.Contains ("MenuPanel/ButtonVibrate: gbzd", shown);
		Assert.DoesNotContain ("EveryDayPanel", shown);
		// On the second launch the new-ship popup appears, with 2 videos left to unlock ship 003.
		Assert.Contains ("MenuPanel/NewCharTip/ButtonMap003/Videos: >2", shown);
		Assert.Contains ("ship 001 at", shown);
		Assert.False (GameObject.Find ("BlackFade").GetComponent<BlackFade> ().spiteBg.gameObject.activeSelf);
	}
}
