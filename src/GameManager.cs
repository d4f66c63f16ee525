/*
 * Runs one game session and the player's saved progress as a scene singleton whose static
 * properties reach through Instance. Awake sets Instance and checks the daily gift. Start loads
 * saved data, then InitGame spawns the chosen character in GameReady. Any key then calls
 * StartGame, which starts the enemy and coin spawners and a per-second score tick, and GameOver
 * stops them. GameReset reloads scene 0, and static fields such as GameResetCount and GameCount
 * keep their values across that reload. Coins, settings, unlocks, level, rockets and the free-spin
 * timer are stored in PlayerPrefs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public static int GameCount;

    /// <summary>
    /// The current phase of the session: enemies stop retargeting in GameOver, and Update starts a
    /// run only from GameReady.
    /// </summary>
    public E_GameState mGameSate;

    public static bool SoundOff;
    public static bool BatterySave;
    public static bool Vibrate;

    public static int mGachaGold = 100;

    public static int MaxPlayerLevel = 2;
    /// <summary>
    /// Cache of the stored value; the PlayerLevel getter rereads PlayerPrefs on every access.
    /// </summary>
    private static int playerlevel = 1;

    private static int rocketNum = 1;

    /// <summary>
    /// One selectable character as set in the inspector. LoadData keys both lookup tables by id and
    /// uses unlocked as the default before saved state is applied.
    /// </summary>
    [System.Serializable]
    public class PlayerData
    {
        public bool unlocked = false;
        public string id = "001";
        public string price = string.Empty;
        public ShipController prefab;
    }
    public ShipController mPlayer;
    public static int SaveDropNum;

    public static bool CanRocket = false;
    public GameObject mBlackFade;
    public Rocket rocketPrefab;
    public MenuPanel menuPanel;
    public GamePanel gamePanel;
    public EndPanel endPanel;
    public PausePanel pausePanel;
    public CharacterPanel characterPanel;
    public PrizePanel prizePanel;
    public GiftPanel giftPanel;
    public SettingPanel settingPanel;
    public EveryDayPanel everyDayPanel;
    public RevivePanel revivePanel;
    public UILabel coinLabel;
    [HideInInspector]
    public bool hasRevive;
    /// <summary>
    /// Ids must be unique, because LoadData adds each id to a Dictionary and a Hashtable, and both
    /// throw on a repeated key.
    /// </summary>
    public List<PlayerData> mPlayerPrefabs;
    private static int _gameResetCount = 0;
    [HideInInspector]
    public string newPlayerId = "006";
    [HideInInspector]
    public bool debug = true;

    private float rote = 10;
    private Dictionary<string, ShipController> characterPrefabs = new Dictionary<string, ShipController>();        
    /// <summary>
    /// Maps character id to its unlock state: a bool from mPlayerPrefabs or the saved string. Both
    /// print as "True" or "False", which the readers below compare against.
    /// </summary>
    [HideInInspector]
    public Hashtable characterData = new Hashtable();

    public static string mCurrentCharId
    {
        get
        {
            // Defaults to "001" when nothing has been stored.
            return PlayerPrefs.GetString("CurrentCharId", "001");
        }
        set
        {
            PlayerPrefs.SetString("CurrentCharId", value);
            PlayerPrefs.Save();
        }
    }

    public static int PlayerLevel
    {
        get
        {
            playerlevel = PlayerPrefs.GetInt("PlayerLevel", 1);
            return playerlevel;
        }
        set
        {
            playerlevel = value;
            PlayerPrefs.SetInt("PlayerLevel", playerlevel);
            PlayerPrefs.Save();
        }
    }

    
    public static int RocketNum
    {
        get
        {
            rocketNum = PlayerPrefs.GetInt("RocketNum", 1);
            return rocketNum;
        }
        set
        {
            rocketNum = value;
            PlayerPrefs.SetInt("RocketNum", rocketNum);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Not saved, so it counts reloads only while the app runs; static storage keeps it across the
    /// scene load in GameReset.
    /// </summary>
    public static int GameResetCount
    {
        get
        {
            return _gameResetCount;
        }
        set
        {
            _gameResetCount = value;
        }

    }

    private int highScore = 0;
    /// <summary>
    /// Score, HighScore and Coin keep their values on Instance, so they throw if used before Awake
    /// has set it.
    /// </summary>
    public static int HighScore
    {
        get
        {
            return Instance.highScore;
        }
        set
        {
            Instance.highScore = value;
        }
    }

    private int score = 0;
    public static int Score
    {
        get
        {
            return Instance.score;
        }
        // Setting Score also refreshes the on-screen label, so every assignment updates the UI.
        set
        {
            Instance.score = value;
            Instance.gamePanel.UpdateScoreLable(value);
        }
    }

    private int coin = 0;
    public static int Coin
    {
        get
        {
            return Instance.coin;
        }
        set
        {
            // Replays the coin label's scale tween only when the value actually changes.
            if (Instance.coin != value)
            {
                Instance.coinLabel.gameObject.transform.parent.GetComponent<TweenScale>().Reset();
                Instance.coinLabel.gameObject.transform.parent.GetComponent<TweenScale>().enabled = true;
            }

            Instance.coin = value;
            Instance.coinLabel.text = Coin + string.Empty;
        }
    }

    private static float _timeLastAdFinished;
    public static float MinTimeToAllowNewAd = 60;
    
    public static float TimeLastAdFinished
    {
        get
        {
            return _timeLastAdFinished;
        }
        set
        {
            _timeLastAdFinished = value;
        }
    }

    void Awake()
    {
        Instance = this;
        // Sets the frame rate to 60 with vSync off, so targetFrameRate alone sets the cap.
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;
        // Only one fade object is made; one already present under that name is reused.
        if (GameObject.Find("BlackFade") == null)
        {
            GameObject blackFade = GameObject.Instantiate(mBlackFade);
            blackFade.name = "BlackFade";
        }

        SDKManager.Instance.InitSDK();

        CheckDailyGift();
    }

    void Start()
    {
        // Order matters: InitGame spawns from characterPrefabs, which LoadData fills.
        LoadData();
        InitGame();
    }


    public void InitGame()
    {
        CameraFollow.Instance.SetCameraInit();

        InitPlayer();
        if (GameObject.Find("BlackFade") != null)
        {
            GameObject.Find("BlackFade").GetComponent<BlackFade>().Fade();
        }

		// Shows the new-character tip on reset counts 0, 5, 10 and so on, unless the daily panel
		// is open.
		if (GameResetCount == 0 || GameResetCount % 5 == 0)
        {
            if (!everyDayPanel.gameObject.activeSelf)
            {
                menuPanel.ShowNewCharTip();
            }
        }
    }

    public void InitPlayer()
    {
        if (mPlayer != null)
        {
            Destroy(mPlayer.gameObject);
        }

		// Throws if the saved CurrentCharId is not among the configured prefabs.
		mPlayer = Instantiate(characterPrefabs[mCurrentCharId]);

        mPlayer.transform.parent = transform;
        mPlayer.transform.position = Vector3.zero + new Vector3(-1.8f, 0, -10);

        // The player's sound stays off until StartGame turns it on.
        mPlayer.gameObject.GetComponent<AudioSource>().enabled = false;

        Instance.mGameSate = E_GameState.GameReady;

        gamePanel.UpdatePlayerLifeTag(mPlayer.life);
    }

    public void StartGame()
    {
		menuPanel.Hide();

        CanRocket = false;

        mGameSate = E_GameState.GameRun;
        EnemyManager.Instance.StartCreateEnemy();

		CoinManager.Instance.StartCreateCoin();

        CameraFollow.Instance.SetCameraStart();
        mPlayer.gameObject.GetComponent<AudioSource>().enabled = true;

        hasRevive = false;

        // Score and rescue count start from zero each run; AddScore then adds one point a second,
        // starting one second in.
        Score = 0;
        SaveDropNum = 0;

        InvokeRepeating("AddScore", 1f, 1f);
        SoundManager.Instance.gameMusic.SetActive(true);
        SoundManager.Instance.gameMusic.GetComponent<AudioSource>().Play();
        gamePanel.Show();
    }

    public void UpdateCoin(int v)
    {
        Coin += v;
        PlayerPrefs.SetInt("Coin", Coin);
        PlayerPrefs.Save();

    }


    private void AddScore()
    {
        // No points are added while the player is dead.
        if (mPlayer.isDeath)
        {
            return;
        }
        Score += 1;
    }

    public void AddSaveDroperNum()
    {
        if (mGameSate == E_GameState.GameOver)
        {
            return;
        }

        SaveDropNum += 1;
        gamePanel.UpdateSaveDropLabel();
        // Rescuing PlayerLevel + 2 swimmers ends the run as a win, e.g. level 1 needs 3; the
        // player is made invincible at once, and the level raised as GameOver runs 0.3 s later.
        if (SaveDropNum == (PlayerLevel + 2))
        {
			mPlayer.isInvincible = true;

            StartCoroutine(DelayActoin(0.3f, () => {
                PlayerLevel += 1;
                GameOver();
            }));
        }
    }

    public void AddShipRocket()
    {
        if (mPlayer == null)
        {
            return;
        }

        // A launch needs both the CanRocket permission and a stored rocket, and if either is
        // missing the wrong-click sound plays.
        if (CanRocket == false)
        {
            SoundManager.Instance.PlaySoundByType(GameSoundType.ClickButtonWrong);
            return;
        }

        if (RocketNum <= 0)
        {
            SoundManager.Instance.PlaySoundByType(GameSoundType.ClickButtonWrong);
            return;
        }
        // Two rockets are parented to the ship at mirrored offsets, 1.2 units left and right and
        // 0.7 back along its local z.
        Rocket leftRocket = Instantiate(rocketPrefab);
        leftRocket.transform.parent = mPlayer.transform;
        leftRocket.transform.localRotation = Quaternion.identity;
        leftRocket.transform.localPosition = new Vector3(-1.2f, 0, -0.7f);
        leftRocket.mIsLeft = true;

        Rocket rightRocket = Instantiate(rocketPrefab);
        rightRocket.transform.parent = mPlayer.transform;
        rightRocket.transform.localRotation = Quaternion.identity;
        rightRocket.transform.localPosition = new Vector3(1.2f, 0, -0.7f);
        rightRocket.mIsLeft = false;

        // Uses up one stored rocket and blocks launching until CanRocket is set true again.
        RocketNum -= 1;
        CanRocket = false;
        gamePanel.StartProgress();
    }
    
    public void GameOver()
    {
        // GameCount is static, so it counts finished runs across scene reloads.
        GameCount++;

        Instance.mGameSate = E_GameState.GameOver;
        EnemyManager.Instance.StopCreateEnemy();
		CoinManager.Instance.StopCreateCoin();

		gamePanel.Hide();

        // Stops the per-second score tick that StartGame started.
        CancelInvoke("AddScore");

        endPanel.Show();
        SoundManager.Instance.gameMusic.SetActive(false);
    }

    public void ReviveOK()
    {
        mPlayer.PayerRevive();
    }

    public void ReviveCancel()
    {
        mPlayer.PlayerOver();
    }

    public void GameRevive()
    {
        revivePanel.Show();
    }

    public void GameReset()
    {
        GameResetCount += 1;
        if (GameObject.Find("BlackFade") != null)
        {
            GameObject.Find("BlackFade").GetComponent<BlackFade>().ShowLoading();
        }
        // Reloads scene 0; Awake and Start run again on the new instance, but static fields keep
        // their values.
        Application.LoadLevel(0);
    }



    void GameLogic()
    {
        switch (mGameSate)
        {
            case E_GameState.GameLoading:

                break;
            case E_GameState.GameReady:
                break;
            case E_GameState.GameRun:

                break;
            case E_GameState.GamePause:

                break;
            case E_GameState.GameOver:

                break;
        }

    }

    void Update()
    {
        // Key presses are ignored while the pointer is over an NGUI widget or the character panel
        // is open, so UI clicks don't start a run.
        if (UICamera.hoveredObject != null || Instance.characterPanel.gameObject.activeSelf)
        {
            return;
        }

        if (Input.anyKeyDown)
        {
            if (mGameSate == E_GameState.GameReady)
            {
                StartGame();
            }
        }
    }

    #region -----------Save and Load data-------------   

    public void LoadData()
    {
        characterData.Clear();
        characterPrefabs.Clear();
        foreach (PlayerData data in mPlayerPrefabs)
        {
            characterPrefabs.Add(data.id, data.prefab);
            characterData.Add(data.id, data.unlocked);
        }
        // The saved format is "id,value" pairs joined by ";", e.g. "001,True;006,False". Each
        // saved value overwrites the default, and ids missing from mPlayerPrefabs are added too.
        string result = PlayerPrefs.GetString("Characters");
        if (!result.Equals(string.Empty))
        {
            string[] characterArray, tempString;
            characterArray = result.Split(';');
            foreach (string str in characterArray)
            {
                tempString = str.Split(',');
                characterData[tempString[0]] = tempString[1];
            }
        }
        Coin = PlayerPrefs.GetInt("Coin", 0);
        HighScore = PlayerPrefs.GetInt("HighScore", 0);

        // Sound off mutes globally by disabling the main camera's listener and setting
        // AudioListener.volume to zero; Vibrate defaults to on.
        SoundOff = PlayerPrefs.GetInt("SoundOff", 0) > 0 ? true : false;
        BatterySave = PlayerPrefs.GetInt("BatterySave", 0) > 0 ? true : false;
        Vibrate = PlayerPrefs.GetInt("Vibrate", 1) > 0 ? true : false;

		if (!SoundOff)
		{
			Camera.main.GetComponent<AudioListener>().enabled = true;
			AudioListener.volume = 1;
		}
		else
		{
			Camera.main.GetComponent<AudioListener>().enabled = false;
			AudioListener.volume = 0;
		}


        // Writes the merged table back at once, so new characters' defaults are stored.
        SaveData();
    }

    public void SaveData()
    {
        PlayerPrefs.SetInt("Coin", Coin);

        string result = string.Empty;
        foreach (DictionaryEntry item in characterData)
        {
            result += item.Key.ToString() + "," + item.Value.ToString() + ";";
        }
        // Drops the trailing ";" so the string matches the format LoadData splits.
        result = result.Substring(0, result.Length - 1);
        PlayerPrefs.SetString("Characters", result);
        PlayerPrefs.Save();
    }

    public void UnLockCharacterById(string id)
    {
        if (characterData != null)
        {
            // Stored as the string "True", which IsUnLockById and GetUnlockCharacterNum match.
            characterData[id] = "True";
        }
        SaveData();
    }


    public bool IsUnLockById(string id)
    {
        if (characterData != null)
        {
            // An id missing from the table is logged and counts as locked.
            if (characterData[id] == null)
            {
                Debug.Log("==========null==========" + id);
                return false;
            }

            if (characterData[id].ToString().Equals("True"))
            {
                return true;
            }
        }
        return false;
    }

    public int GetUnlockCharacterNum()
    {
        int num = 0;
        foreach (DictionaryEntry item in characterData)
        {
            if (item.Value.ToString().Equals("True"))
            {
                ++num;
            }
        }
        return num;
    }


    #endregion 

    public void CheckDailyGift()
    {
        DateTime lastTime;

        // The date is kept as a short date string. On first run it is set to yesterday, so the
        // gift panel shows at once.
        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("GetDailyGiftDay")))
        {
            string lastDate = PlayerPrefs.GetString("GetDailyGiftDay");
            lastTime = DateTime.Parse(lastDate);
        }
        else
        {
            lastTime = DateTime.Now.Date.AddDays(-1);
            PlayerPrefs.SetString("GetDailyGiftDay", lastTime.ToShortDateString());
            PlayerPrefs.Save();            
        }

        // The panel shows when now is later than the stored date and falls on a different calendar
        // day.
        if (DateTime.Compare(DateTime.Now, lastTime) > 0)
        {
            if (DateTime.Now.Date != lastTime.Date)
            {
                everyDayPanel.Show();
            }
        }
    }

    public void CaptureScreen(UITexture photo)
    {
        CaptureCam.Instance.Capture();

        if (photo != null)
        {
            StartCoroutine(WriteCapture(photo));
        }
        else
        {
            StartCoroutine(WriteCapture());
        }
    }

    IEnumerator WriteCapture(UITexture photo = null)
    {
        // Waits 1.6 s after the capture starts, then writes Share.png; SharePhoto shares the file
        // of that name under persistentDataPath.
        yield return new WaitForSeconds(1.6f);
		CaptureCam.Instance.WriteCapture("Share.png", photo);
    }

    public void SharePhoto()
    {
        string texturePath = System.IO.Path.Combine(Application.persistentDataPath, "Share.png");              
        SDKManager.Instance.DF_ShareWithPic("Top is " + HighScore, string.Empty, texturePath);
    }


    /// <summary>
    /// Returns the time left until the next free spin, and a zero or negative result means a spin
    /// is available. The wait grows with TotalSpinsCount: 3 minutes up to one spin, then 6, 30, 60,
    /// 180, and 360 from six on. For example, a count of 3 with 10 minutes elapsed returns 20
    /// minutes.
    /// </summary>
    public TimeSpan GetTimeToNextSpin()
    {
        string totalSpinsCount = PlayerPrefs.GetString("TotalSpinsCount", "0");

        // lastFreeSpinDate caches the stored value, and "NULLDATE" marks that it has not been read
        // yet.
        if (lastFreeSpinDate == "NULLDATE")
        {
            lastFreeSpinDate = PlayerPrefs.GetString("LastFreeSpinDate", string.Empty);
        }

        // With no stored time, the very first spin is free at once. Otherwise the clock starts now
        // and 359 minutes are returned.
        if (lastFreeSpinDate == string.Empty)
        {
            int totalSpinsCout_ = int.Parse(totalSpinsCount);
            if (totalSpinsCout_ <= 1) return TimeSpan.FromMinutes(0);//first spin of the game
            SetLastFreeSpinDateAsNow();
            return TimeSpan.FromMinutes(359);
        }

        DateTime lastFreeSpin;
		
		try
		{
		// The time is stored as a UTC file time, as SetLastFreeSpinDateAsNow writes it; a value
		// that can't be parsed restarts the clock.
		lastFreeSpin = DateTime.FromFileTimeUtc (Convert.ToInt64 (lastFreeSpinDate));
    	}
		catch (FormatException)
		{
			SetLastFreeSpinDateAsNow();
            return TimeSpan.FromMinutes(359);
		}
        DateTime timeNow = getNowTime();
        TimeSpan timeSpan = ClampTimeSpan(timeNow.Subtract(lastFreeSpin));
        int totalSpinsCout = int.Parse(totalSpinsCount);
        if (totalSpinsCout <= 1) return TimeSpan.FromMinutes(3) - timeSpan;
        if (totalSpinsCout == 2) return TimeSpan.FromMinutes(6) - timeSpan;
        if (totalSpinsCout == 3) return TimeSpan.FromMinutes(30) - timeSpan;
        if (totalSpinsCout == 4) return TimeSpan.FromMinutes(60) - timeSpan;
        if (totalSpinsCout == 5) return TimeSpan.FromMinutes(180) - timeSpan;
        return TimeSpan.FromMinutes(360) - timeSpan;
    }



    private TimeSpan ClampTimeSpan(TimeSpan t)
    {
        // Elapsed time more than a second below zero means the stored time lies in the future, so
        // it is reset to now and zero elapsed is returned.
        if (t.TotalSeconds < -1)
        {
            DateTime availableSpin = getNowTime();
            string newTime = availableSpin.ToFileTimeUtc().ToString();
            PlayerPrefs.SetString("LastFreeSpinDate", newTime);
			PlayerPrefs.Save();
            lastFreeSpinDate = newTime;
            return TimeSpan.FromMinutes(0);
        }
        return t;
    }

    public void SetLastFreeSpinDateAsNow()
    {
        // Each call counts one spin and restarts the wait from now; int.Parse throws if the stored
        // count is not a number.
        int totalSpinsCout = int.Parse(PlayerPrefs.GetString("TotalSpinsCount", "0"));
        totalSpinsCout += 1;
        PlayerPrefs.SetString("TotalSpinsCount", totalSpinsCout + string.Empty);
        DateTime availableSpin = getNowTime();
        string newTime = availableSpin.ToFileTimeUtc().ToString();
        PlayerPrefs.SetString("LastFreeSpinDate", newTime);
        PlayerPrefs.Save();
        lastFreeSpinDate = newTime;
    }

    public DateTime getNowTime()
    {
        // Uses UnbiasedTime's clock and falls back to system UTC time if that call throws.
        try
        {
			return UnbiasedTime.Instance.Now ().ToUniversalTime ();
        }
        catch
        {
        }
        return System.DateTime.UtcNow;
    }

    private string lastFreeSpinDate = "NULLDATE";

    public void PurchaseVIP()
    {
        SDKManager.Instance.Purchase("com.meltavik.surfervsshark.ghskyvip", true, 0);
    }

    public void PurchaseVIPOK(string iapId)
    {
        // Only the last three characters of the product id are checked, so any id ending in "vip"
        // sets the saved VIP flag; an id shorter than three characters throws.
        string str = iapId.Substring(iapId.Length - 3, 3);
        if (str.Equals("vip"))
        {
            PlayerPrefs.SetInt("meltavik_vip", 1);
            PlayerPrefs.Save();
        }
    }

    public void PlayAdsSuccess()
    {
        // Grants 200 coins. UpdateCoin already saves Coin, and SaveData then rewrites the
        // character table as well.
        Instance.UpdateCoin(200);
        Instance.SaveData();
    }

    /// <summary>
    /// Used with StartCoroutine to run callback once after dtime seconds of scaled game time.
    /// </summary>
    public IEnumerator DelayActoin(float dtime, Action callback)
    {
        yield return new WaitForSeconds(dtime);

        callback();
    }
}
