/*
 * End-to-end tests that launch the game, drive it with scripted text commands through Run (click,
 * key, hold, wait, show) and check both the transcript Run returns and the state on GameManager,
 * EnemyManager, CoinManager and the Ship. Each test calls Launch first, then usually StartRun
 * before any in-run command. The transcript records sounds as "(sound: name)", vibration, ads and,
 * after "show", the active panel paths with their texts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
	[Fact]
	public void AKeyStartsARunWhenTheCharacterPanelIsClosed ()
	{
		Launch ();
		// Pressing Space with the character panel open leaves the state at GameReady, so the key
		// is ignored while that panel is up.
		Run ("click EveryDayPanel/ButtonClose", "click MenuPanel/BtnCharacter", "key Space");
		Assert.Equal (E_GameState.GameReady, GameManager.Instance.mGameSate);
		// Once the panel is closed, the same key starts the run, and after 3.5 seconds the HUD,
		// the music and spawned coins are all present.
		string shown = Run ("click CharacterPanel/ButtonClose", "key Space", "wait 3.5", "show");
		Assert.Contains ("(sound: music)", shown);
		Assert.DoesNotContain ("MenuPanel", shown);
		Assert.Contains ("GamePanel/Score: 3", shown);
		Assert.Contains ("GamePanel/Level: Lv.1", shown);
		Assert.Contains ("GamePanel/Rescued: 0/3", shown);
		Assert.Contains ("GamePanel/ButtonAddRocket: 1", shown);
		Assert.Contains (Host.ActiveObjects (), g => g.GetComponent<CoinItem> () != null);
	}

	[Fact]
	public void TheTutorialHoldsSteeringAndEnemiesUntilPagedThrough ()
	{
		Launch ();
		// With false the tutorial stays on screen, as the Step1 check below shows.
		StartRun (false);
		Assert.Contains ("GamePanel/Tutorial/Step1", Run ("key A 1", "wait 6", "show"));
		Assert.Empty (EnemyManager.Instance.enemyInWorld);
		// Holding A for a second while the tutorial is up leaves the heading unchanged to three
		// decimals, and no enemy appears in six seconds.
		Assert.Equal (0, Ship.transform.forward.x, 3);
		Assert.Contains ("Tutorial/Step2", Run ("click GamePanel/Tutorial", "show"));
		Assert.Contains ("Tutorial/Step3", Run ("click GamePanel/Tutorial", "show"));
		Assert.DoesNotContain ("Tutorial", Run ("click GamePanel/Tutorial", "show"));
		// Paging past the third step hides the tutorial and stores 1 under the "Tutorial"
		// preference.
		Assert.Equal (1, PlayerPrefs.GetInt ("Tutorial"));
		Run ("key A 1", "wait 5");
		Assert.True (Ship.transform.forward.x < -0.5f);
		Assert.NotEmpty (EnemyManager.Instance.enemyInWorld);
	}

	[Fact]
	public void KeysAndTurnButtonsSteerAndTiltTheShip ()
	{
		Launch ();
		StartRun ();
		// The tilt shown follows the direction and how long the input is held: half a second gives
		// 6 degrees to either side, and 1.5 seconds of D gives 12.
		Assert.Contains ("tilt -6 degrees", Run ("hold GamePanel/LeftButton 0.5", "show"));
		Assert.True (Ship.transform.forward.x < -0.5f);
		Assert.Contains ("tilt 12 degrees", Run ("key D 1.5", "show"));
		Assert.True (Ship.transform.forward.x > 0.5f);
		Assert.Contains ("tilt -6 degrees", Run ("key LeftArrow 0.5", "show"));
		Assert.Contains ("tilt 6 degrees", Run ("hold GamePanel/RightButton 0.5", "show"));
	}

	[Fact]
	public void FishSpawnOnARingAndBiteTheShip ()
	{
		Launch ();
		StartRun ();
		// At 5.05 seconds exactly one fish exists, and it spawns between 45 and 55 units from the
		// ship.
		Run ("wait 5.05");
		EnemyFish fish = EnemyManager.Instance.enemyInWorld.Single ();
		Assert.InRange (Vector3.Distance (fish.transform.position, Ship.transform.position), 45, 55);
		string bitten = "";
		// Polls in half-second steps for at most 15 seconds until the ship loses a life, keeping
		// the whole transcript so the hit sound and vibration can be found.
		for (int i = 0; i < 30 && Ship.life == 3; i++) {
			bitten += Run ("wait 0.5");
		}
		Assert.Contains ("(sound: hit)", bitten);
		Assert.Contains ("(vibrate)", bitten);
		Assert.Equal (2, Ship.life);
		Assert.DoesNotContain ("Life3/Heart", Run ("show"));
		EnemyManager.Instance.CreateEnemy ();
		EnemyManager.Instance.CreateEnemy ();
		// The two fish just created are the last two in the list; with their AI off, the second
		// sits 1.2 units in front of the first, so fish bite each other too.
		EnemyFish biter = EnemyManager.Instance.enemyInWorld [^2], bittenFish = EnemyManager.Instance.enemyInWorld [^1];
		biter.transform.position = Ship.transform.position + new Vector3 (20, 0, 0);
		bittenFish.transform.position = biter.transform.position + biter.transform.forward * 1.2f;
		biter.enemyAI.enabled = bittenFish.enemyAI.enabled = false;
		Run ("wait 0.1");
		Assert.Equal (2, bittenFish.life);
	}

	[Fact]
	public void RocksKillFishAndHurtTheShipAndIcebergsBreak ()
	{
		Launch ();
		StartRun (false);
		// Prefab 0 and prefab 3 are placed at fixed spots; after 0.1 seconds the first is dead and
		// the score has risen by 3.
		EnemyFish[] kinds = EnemyManager.Instance.enemyPrefabs.ToArray ();
		EnemyFish fish = UnityEngine.Object.Instantiate (kinds [0]);
		fish.transform.position = new Vector3 (10, 0, 18);
		EnemyFish whale = UnityEngine.Object.Instantiate (kinds [3]);
		whale.transform.position = new Vector3 (-8, 0, 14);
		int score = GameManager.Score;
		Run ("wait 0.1");
		Assert.True (fish.isDie);
		Assert.Equal (score + 3, GameManager.Score);
		// A second HitDie on a dead fish adds no score, so a kill is counted once.
		fish.HitDie ();
		Assert.Equal (score + 3, GameManager.Score);
		// Exactly one Iceberg is active, and a splash appears at (-8, 0, 15), one unit past where
		// the prefab 3 instance was placed.
		Assert.Single (Host.ActiveObjects (), g => g.name == "Iceberg");
		Assert.Contains (Host.ActiveObjects (), g => g.name == "Splash(Clone)" && g.transform.position == new Vector3 (-8, 0, 15));
		// Moving the ship to (-15, 0, 40) costs it one life.
		Ship.transform.position = new Vector3 (-15, 0, 40);
		Run ("wait 0.1");
		Assert.Equal (2, Ship.life);
	}

	[Fact]
	public void AFishStayingNearFillsTheDefenseAndTheShipTurnsInvincible ()
	{
		Launch ();
		StartRun ();
		EnemyFish fish = Place (EnemyManager.Instance.enemyPrefabs [0]);
		fish.enemyAI.enabled = false;
		// Runs at most 110 steps of about a sixtieth of a second, holding the fish 4 units beside
		// the ship until invincibility turns on.
		for (int i = 0; i < 110 && !Ship.isInvincible; i++) {
			fish.transform.position = Ship.transform.position + new Vector3 (4, 0, 0);
			Run ("wait 0.0167");
		}
		Assert.True (Ship.isInvincible);
		// While invincible, a fatal hit leaves all 3 lives, and the state ends within 3.1 seconds.
		Ship.HitToDeath ();
		Assert.Equal (3, Ship.life);
		Run ("wait 3.1");
		Assert.False (Ship.isInvincible);
	}

	[Fact]
	public void RocketsAreBoughtWithCoinsAndFiredWhenTheBarIsFull ()
	{
		Launch ();
		// With no coins the purchase plays the wrong sound; after the daily gift, one purchase
		// leaves 400 coins and 2 rockets.
		Assert.Contains ("(sound: wrong)", Run ("click MenuPanel/ButtonAddRocket"));
		Run ("click EveryDayPanel/ButtonGetDailyGift", "click MenuPanel/ButtonAddRocket");
		Assert.Equal (400, GameManager.Coin);
		Assert.Equal (2, GameManager.RocketNum);
		StartRun (false);
		CoinManager.Instance.StopCreateCoin ();
		Assert.Contains ("(sound: wrong)", Run ("click GamePanel/ButtonAddRocket"));
		// After 25 seconds the bar reads 1.00 and the Ready image shows; before that, firing only
		// plays the wrong sound.
		string full = Run ("wait 25", "show");
		Assert.Contains ("GamePanel/ButtonAddRocket: 2 [1.00]", full);
		Assert.Contains ("GamePanel/ButtonAddRocket/Ready: rocket_ready", full);
		EnemyFish fish = Place (EnemyManager.Instance.enemyPrefabs [0], 5);
		// Firing kills the nearby fish, spends one rocket and empties the bar, so an immediate
		// second click is refused.
		string fired = Run ("click GamePanel/ButtonAddRocket", "wait 0.5");
		Assert.Contains ("(sound: boom)", fired);
		Assert.True (fish.isDie);
		Assert.Equal (1, GameManager.RocketNum);
		Assert.Contains ("(sound: wrong)", Run ("click GamePanel/ButtonAddRocket"));
	}

	[Fact]
	public void CoinsAddUpAndRescuingTheSwimmersWinsTheLevel ()
	{
		Launch ();
		StartRun (false);
		// A coin pickup adds 10 coins, each swimmer counts toward the 3 needed, and winning raises
		// the player level to 2.
		Place (CoinManager.Instance.coinPrefab);
		Assert.Contains ("(sound: coin)", Run ("wait 0.1"));
		Assert.Equal (10, GameManager.Coin);
		Place (CoinManager.Instance.swimmerPrefab);
		Assert.Contains ("GamePanel/Rescued: 1/3", Run ("wait 0.1", "show"));
		WinRun ();
		Assert.Equal (2, GameManager.PlayerLevel);
		Assert.Contains ("EndPanel/Score", Run ("show"));
	}

	[Fact]
	public void ADeadShipIsRevivedOnceByAVideo ()
	{
		Launch ();
		StartRun (false);
		// The 21.5-second wait comes before sinking; the last test shows that sinking right after
		// the start skips the revive panel.
		Run ("wait 21.5");
		Sink ();
		Assert.Contains ("RevivePanel/Timer", Run ("show"));
		string revived = Run ("click RevivePanel/BtnRevive", "show");
		// The video revive restores 3 lives, but a second sink in the same run goes straight to
		// the end panel.
		Assert.Contains ("life 3", revived);
		Assert.Contains ("Life3/Heart", revived);
		Run ("wait 3.1");
		Sink ();
		string shown = Run ("show");
		Assert.DoesNotContain ("RevivePanel", shown);
		Assert.Contains ("EndPanel/Score", shown);
	}

	[Fact]
	public void HitsAreIgnoredWhileBlinkingAndRevivesNeedAScoreOverTwenty ()
	{
		Launch ();
		StartRun (false);
		// A second hit right after the first is ignored during the blink, and StartInvincible
		// blocks a hit once the blink has ended.
		Ship.HitToDeath ();
		Ship.HitToDeath ();
		Assert.Equal (2, Ship.life);
		Run ("wait 3.1");
		Ship.StartInvincible ();
		Ship.HitToDeath ();
		Assert.Equal (2, Ship.life);
		Run ("wait 25");
		Ship.HitToDeath ();
		Run ("wait 3.1");
		Ship.HitToDeath ();
		Assert.Contains ("RevivePanel/Timer", Run ("show"));
		// Left alone for 6.5 seconds, the revive timer runs out and the end panel opens.
		Assert.Contains ("EndPanel/Score", Run ("wait 6.5", "show"));

		Launch ();
		StartRun (false);
		Sink ();
		string shown = Run ("show");
		Assert.DoesNotContain ("RevivePanel", shown);
		Assert.Contains ("EndPanel/Score", shown);
	}

	[Fact]
	public void EnemyCountAndKindsRiseWithTheScore ()
	{
		Launch ();
		StartRun (false);
		// CreateEnemy does nothing while the tutorial is up; after it is paged through, six calls
		// still leave only four enemies, all Enemy001 or Enemy002.
		EnemyManager.Instance.CreateEnemy ();
		Assert.Empty (EnemyManager.Instance.enemyInWorld);
		Run ("click GamePanel/Tutorial", "click GamePanel/Tutorial", "click GamePanel/Tutorial");
		for (int i = 0; i < 6; i++) {
			EnemyManager.Instance.CreateEnemy ();
		}
		Assert.Equal (4, EnemyManager.Instance.enemyInWorld.Count);
		Assert.All (EnemyManager.Instance.enemyInWorld, f => Assert.Matches ("Enemy00[12]", f.name));
		// At score 160, three more calls bring the count to 7, two of them with "010" in their
		// names.
		GameManager.Score = 160;
		for (int i = 0; i < 3; i++) {
			EnemyManager.Instance.CreateEnemy ();
		}
		Assert.Equal (7, EnemyManager.Instance.enemyInWorld.Count);
		Assert.Equal (2, EnemyManager.Instance.enemyInWorld.Count (f => f.name.Contains ("010")));
	}

	[Fact]
	public void PauseStopsTimeAndCountsDownBeforeResuming ()
	{
		Launch ();
		StartRun (false);
		// Pausing shows an interstitial ad, and the score stays at 0 through two seconds of
		// waiting.
		string paused = Run ("click GamePanel/BtnGamePause", "wait 2", "show");
		Assert.Contains ("ad: interstitial", paused);
		Assert.Contains ("PausePanel/Paused", paused);
		Assert.Contains ("GamePanel/Score: 0", paused);
		// Watching the pause-screen ad grants 200 coins.
		Run ("click PausePanel/BtnAds");
		Assert.Equal (200, GameManager.Coin);
		// Unpausing counts down 3, 2, 1 once per second, then closes the panel and sets the time
		// scale back to 1.
		Assert.Contains ("PausePanel/Countdown: 3", Run ("click PausePanel/BtnUnPause", "show"));
		Assert.Contains ("PausePanel/Countdown: 2", Run ("wait 1", "show"));
		Assert.Contains ("PausePanel/Countdown: 1", Run ("wait 1", "show"));
		Assert.DoesNotContain ("PausePanel", Run ("wait 1", "show"));
		Assert.Equal (1, Time.timeScale);
	}
}
