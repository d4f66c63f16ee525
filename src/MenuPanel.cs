/*
 * Drives the main menu by mirroring the static GameManager sound, vibration and rocket values into
 * sprites and a label, and by writing each toggle back to PlayerPrefs. A tip panel offers five
 * characters. Each one unlocks by purchase or by watching a set number of video ads, and its
 * remaining count lives in its own PlayerPrefs key. A map button records its character in
 * playAdsMap before starting an ad. PlayAdsSuccess then uses that value to decrement the right
 * count, unlock the character at zero and refresh the buttons through UpdateMapUI. While the tip
 * panel is open, the character, setting, mute and rank buttons return early.
 */
using UnityEngine;

public class MenuPanel : MonoBehaviour {
	
	public GameObject newCharTip;
	
	public UISprite SoundIcon;
	public GameObject titleIcon,titleIconZH;
	public UILabel rocketNumLabel;
	public UISprite VibrateIcon;
		
	// Use this for initialization
	void Start () {
		// The sprite names are picked by flag. The same three lines run again in Show, so the
		// panel reflects changes made while it was hidden, such as a vibration toggle in
		// SettingPanel.
		SoundIcon.spriteName = GameManager.SoundOff ? "jy" : "sy";
		VibrateIcon.spriteName = GameManager.Vibrate ? "zd" : "gbzd";
		rocketNumLabel.text = GameManager.RocketNum+"";
	}
		
	public void Show(){
		this.gameObject.SetActive(true);
		SoundIcon.spriteName = GameManager.SoundOff ? "jy" : "sy";
		VibrateIcon.spriteName = GameManager.Vibrate ? "zd" : "gbzd";
		rocketNumLabel.text = GameManager.RocketNum+"";
		
		// Both ZH and ZH_CN select the Chinese title, and any other language shows the default
		// one.
		if(Language.CurrentLanguage() == LanguageCode.ZH || Language.CurrentLanguage() == LanguageCode.ZH_CN){
			titleIcon.SetActive(false);
			titleIconZH.SetActive(true);
		}else{
			titleIcon.SetActive(true);
			titleIconZH.SetActive(false);
		}
	}
	
	public void Hide(){
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Refreshes the map buttons so the tip shows the current ad counts.
	/// </summary>
	public void ShowNewCharTip(){
		newCharTip.SetActive(true);
		
		UpdateMapUI();
	}
	
	public void CloseNewCharTip(){
		newCharTip.SetActive(false);
	}
	
	public void ButtonVibrate(){
		GameManager.Vibrate = !GameManager.Vibrate;
		// Stored as 1 or 0 under "Vibrate", the same key SettingPanel writes.
		PlayerPrefs.SetInt("Vibrate", GameManager.Vibrate?1:0);
		PlayerPrefs.Save();
		
		VibrateIcon.spriteName = GameManager.Vibrate ? "zd" : "gbzd";
	}
	
	/// <summary>
	/// A rocket costs 100 coins. With fewer than 100 coins, only the error sound plays and nothing
	/// changes. With 250 coins, the purchase leaves 150 and raises RocketNum by one.
	/// </summary>
	public void ButtonAddRocket(){
		if(GameManager.Coin < 100){
			SoundManager.Instance.PlaySoundByType(GameSoundType.ClickButtonWrong);
			return;
		}
		SoundManager.Instance.PlaySoundByType(GameSoundType.GetCoin);
		
		GameManager.Coin-=100;
		GameManager.RocketNum+=1;

		rocketNumLabel.text = GameManager.RocketNum+"";
	}
	
	public void ButtonGift(){
		ShowNewCharTip();
	}
	
	public void BtnPurchaseNewChar(){
		SDKManager.Instance.Purchase("com.meltavik.surfervsshark.shipcombo01", true, 1);
	}
	/// <summary>
	/// Unlocks characters 006 and 010, adds 1000 coins, sets the vip flag and switches to
	/// GameManager.newPlayerId. The iapId argument is not read. SaveData runs before GameReset, so
	/// the new state is stored before the reset.
	/// </summary>
	public void PurchaseOK(string iapId){
		GameManager.Instance.UnLockCharacterById("006");
		GameManager.Instance.UnLockCharacterById("010");
		
		GameManager.Instance.UpdateCoin(1000);
		
		PlayerPrefs.SetInt("meltavik_vip", 1);
		PlayerPrefs.Save();
		
		GameManager.mCurrentCharId = GameManager.Instance.newPlayerId;
		
		GameManager.Instance.SaveData();
		GameManager.Instance.GameReset();
		CloseNewCharTip();
	}
	
	public void BtnCharacter(){
		if(this.newCharTip.activeSelf){
			return;
		}
		GameManager.Instance.menuPanel.Hide();
		GameManager.Instance.characterPanel.Show();
	}
	
	public void BtnSetting(){
		if(this.newCharTip.activeSelf){
			return;
		}
		Hide();
		GameManager.Instance.settingPanel.Show();
	}
	
	public void BtnMute(){
		if(this.newCharTip.activeSelf){
			return;
		}
		// Muting both disables the main camera's AudioListener and sets the global volume to 0;
		// unmuting does the reverse. The state persists as 1 or 0 under "SoundOff".
		GameManager.SoundOff = !GameManager.SoundOff;
		PlayerPrefs.SetInt("SoundOff", GameManager.SoundOff ? 1 : 0);
		PlayerPrefs.Save();
		
		if(!GameManager.SoundOff){
			Camera.main.GetComponent<AudioListener>().enabled = true;
			AudioListener.volume = 1.0f;
		}else{
			Camera.main.GetComponent<AudioListener>().enabled = false;
			AudioListener.volume = 0.0f;
		}
		
		SoundIcon.spriteName = GameManager.SoundOff ? "jy" : "sy";
	}
	
	
	public void BtnRank(){
		if(this.newCharTip.activeSelf){
			return;
		}
		SDKManager.Instance.ShowLeaderboards();
	}
	
	/// <summary>
	/// Each GameCharacterNNN property counts the ads still needed for that character and is kept in
	/// PlayerPrefs under its own name. The defaults 2, 5, 9, 3 and 8 apply until the first write,
	/// and every set saves immediately.
	/// </summary>
	public static int GameCharacter003 {
        get { return PlayerPrefs.GetInt("GameCharacter003",2); }
        set
        {
            PlayerPrefs.SetInt("GameCharacter003", value);
            PlayerPrefs.Save();
        }
    }
	public static int GameCharacter005 {
        get { return PlayerPrefs.GetInt("GameCharacter005",5); }
        set
        {
            PlayerPrefs.SetInt("GameCharacter005", value);
            PlayerPrefs.Save();
        }
    }
	public static int GameCharacter006 {
        get { return PlayerPrefs.GetInt("GameCharacter006",9); }
        set
        {
            PlayerPrefs.SetInt("GameCharacter006", value);
            PlayerPrefs.Save();
        }
    }
	public static int GameCharacter007 {
        get { return PlayerPrefs.GetInt("GameCharacter007",3); }
        set
        {
            PlayerPrefs.SetInt("GameCharacter007", value);
            PlayerPrefs.Save();
        }
    }
	public static int GameCharacter010 {
        get { return PlayerPrefs.GetInt("GameCharacter010",8); }
        set
        {
            PlayerPrefs.SetInt("GameCharacter010", value);
            PlayerPrefs.Save();
        }
    }
	
	/// <summary>
	/// The values 1 to 5 stand for 003, 005, 006, 007 and 010. The value links the ButtonMapNNN
	/// press to the later PlayAdsSuccess call. It stays 0 until a map button starts an ad, and at 0
	/// PlayAdsSuccess changes no count.
	/// </summary>
	int playAdsMap;
	/// <summary>
	/// These arrays are indexed in the same order as mapCounts in UpdateMapUI, that is 003, 005,
	/// 006, 007, 010. Each array needs at least five entries.
	/// </summary>
	public GameObject[] mapButtonPre;
	public GameObject[] mapButtonEnd;
	public UILabel[] mapButtonLabel;
	
	/// <summary>
	/// A count of zero or less means the character is unlocked. If it is already the current
	/// character, only the tip closes; otherwise it becomes current and the game resets. While the
	/// count is above zero, the button records the target and plays ad type 3, the same type used
	/// by all five map buttons.
	/// </summary>
	public void ButtonMap003(){
		if(GameCharacter003 <= 0){
			if(GameManager.mCurrentCharId.Equals("003")){
				this.newCharTip.SetActive(false);
			}else{
				GameManager.mCurrentCharId = "003";
				GameManager.Instance.GameReset();
			}
		}else{
			playAdsMap = 1;
			SDKManager.Instance.PlayVideoAd(3);
		}
	}
	
	public void ButtonMap005(){
		if(GameCharacter005 <= 0){
			if(GameManager.mCurrentCharId.Equals("005")){
				this.newCharTip.SetActive(false);
			}else{
				GameManager.mCurrentCharId = "005";
				GameManager.Instance.GameReset();
			}
		}else{
			playAdsMap = 2;
			SDKManager.Instance.PlayVideoAd(3);
		}
	}
	
	public void ButtonMap006(){
		if(GameCharacter006 <= 0){
			if(GameManager.mCurrentCharId.Equals("006")){
				this.newCharTip.SetActive(false);
			}else{
				GameManager.mCurrentCharId = "006";
				GameManager.Instance.GameReset();
			}
		}else{
			playAdsMap = 3;
			SDKManager.Instance.PlayVideoAd(3);
		}
	}
	
	public void ButtonMap007(){
		if(GameCharacter007 <= 0){
			if(GameManager.mCurrentCharId.Equals("007")){
				this.newCharTip.SetActive(false);
			}else{
				GameManager.mCurrentCharId = "007";
				GameManager.Instance.GameReset();
			}
		}else{
			playAdsMap = 4;
			SDKManager.Instance.PlayVideoAd(3);
		}
	}
	
	public void ButtonMap010(){
		if(GameCharacter010 <= 0){
			if(GameManager.mCurrentCharId.Equals("010")){
				this.newCharTip.SetActive(false);
			}else{
				GameManager.mCurrentCharId = "010";
				GameManager.Instance.GameReset();
			}
		}else{
			playAdsMap = 5;
			SDKManager.Instance.PlayVideoAd(3);
		}
	}
	
	/// <summary>
	/// For example, with GameCharacter005 at 1 and playAdsMap 2, the count drops to 0 and character
	/// 005 unlocks. Each decrement saves through the property setter.
	/// </summary>
	public void PlayAdsSuccess(){
		if(playAdsMap == 1){
			GameCharacter003 --;
			if(GameCharacter003 <= 0){
				GameManager.Instance.UnLockCharacterById("003");
			}
		}else if(playAdsMap == 2){
			GameCharacter005 --;
			if(GameCharacter005 <= 0){
				GameManager.Instance.UnLockCharacterById("005");
			}
		}else if(playAdsMap == 3){
			GameCharacter006 --;
			if(GameCharacter006 <= 0){
				GameManager.Instance.UnLockCharacterById("006");
			}
		}else if(playAdsMap == 4){
			GameCharacter007 --;
			if(GameCharacter007 <= 0){
				GameManager.Instance.UnLockCharacterById("007");
			}
		}else if(playAdsMap == 5){
			GameCharacter010 --;
			if(GameCharacter010 <= 0){
				GameManager.Instance.UnLockCharacterById("010");
			}
		}
		
		UpdateMapUI();
	}
	
	//更新地图
	public void UpdateMapUI(){
		// Takes a snapshot of the counts in the order the button arrays use.
		int[] mapCounts = new int[]{GameCharacter003, GameCharacter005, GameCharacter006, GameCharacter007, GameCharacter010};
		for(int i = 0; i < mapCounts.Length; i ++){
			// At zero or below, the Pre object hides and the End object shows. The label shows ">"
			// plus the count, for example ">3".
			if(mapCounts[i] <= 0){
				mapButtonPre[i].SetActive(false);
				mapButtonEnd[i].SetActive(true);
			}else{
				mapButtonPre[i].SetActive(true);
				mapButtonEnd[i].SetActive(false);
			}
			mapButtonLabel[i].text = ">"+mapCounts[i];
		}
	}
	
}
