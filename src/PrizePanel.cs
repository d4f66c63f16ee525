/*
 * Runs the gacha screen. Start maps each character id to its prefab and builds the draw pool from
 * every id except "001". A prize button opens the box, charges GameManager.mGachaGold coins and,
 * after 0.8 s, calls SplashEffect. SplashEffect runs RandPrize, which places a random character
 * under the anchor, unlocks it and labels it. PlayButton then selects the won character, and
 * OnEnable and OnDisable destroy any character still on display.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrizePanel : MonoBehaviour {
	public GameObject prizeLight;
	public GameObject prizeBoxAncthor;
	public GameObject effect;
	public PrizeBox prizeBox;
	public GameObject BtnPre;
	public GameObject BtnBehind;
	public UILabel buttomTip;
	public List<Character> characters;

	public TweenAlpha splash;
	
	private Character character;
	private List<string> randSeeds;
	private Dictionary<string,Character> characterPrefabs = new Dictionary<string,Character>();
	
	// Use this for initialization
	void Start () {
		characterPrefabs.Clear();
		randSeeds = new List<string>();
		foreach(Character c in characters){
			// Dictionary.Add throws on a repeated key, so each Character in the list needs a
			// unique id.
			characterPrefabs.Add(c.id,c);
			if(c.id != "001"){
				randSeeds.Add(c.id);
			}
		}
	}
	
	public void Show(){
		this.gameObject.SetActive(true);
	}
	
	public void Hide(){
		this.gameObject.SetActive(false);
	}
	
	void OnEnable(){
		effect.SetActive(false);
		prizeBox. gameObject.SetActive(true);
		prizeLight.SetActive(true);
		prizeBoxAncthor.SetActive(true);
		splash.enabled = false;
		splash.gameObject.SetActive(false);
		BtnPre.SetActive(true);
		BtnBehind.SetActive(false);
		buttomTip.gameObject.SetActive(false);
		
		if(character != null){
			Destroy(character.gameObject);
		}
	}
	
	void OnDisable(){
		// The if(x) form uses Unity's object test, which skips references already destroyed, as
		// can happen while the scene unloads.
		if(prizeLight) prizeLight.SetActive(false);
		if(prizeBoxAncthor) prizeBoxAncthor.SetActive(false);
		if(effect) effect.SetActive(false);
		if(character != null){
			Destroy(character.gameObject);
		}
	}
	
	void Update(){
		if(Input.GetMouseButtonDown(0)){
			if(!prizeBox.open){
				
			}
		}
	}
	
	void SplashEffect(){
		splash.gameObject.SetActive(true);
		splash.enabled = true;
		splash.Reset();
		RandPrize();
	}
	
	string randCharacterId;
	bool randCharacter = false;
	
	void RandPrize(){
		effect.SetActive(true);
		//销毁已有的道具
		if(character != null){
			Destroy(character.gameObject);
		}
		//重新随机获得
		randCharacterId = randSeeds[Random.Range(0,randSeeds.Count)];
		character = Instantiate(characterPrefabs[randCharacterId]);
		character.transform.parent = prizeBoxAncthor.transform;
		character.transform.localPosition = new Vector3(0,-0.1f,0);
		character.SpeedUp();
		
		string str = string.Empty;
		// Ownership is checked before unlocking, so the label says "Oh!" for a duplicate and
		// "new!" for a new character.
		if(GameManager.Instance.IsUnLockById(randCharacterId)){
			str = "Oh! "+character.name; 
		}else{
			str = "new! "+character.name; 
		}
		GameManager.Instance.UnLockCharacterById(randCharacterId);
		
		character.isLock = false;
		character.UpdateCharacter();
		
		// This flag tells PlayButton that a prize has been drawn.
		randCharacter = true;
		
		buttomTip.gameObject.SetActive(true);
		buttomTip.text = str;
		SoundManager.Instance.PlaySoundByType(GameSoundType.UIGachaResult);
		
		BtnPre.SetActive(false);
		BtnBehind.SetActive(true);
	}
	
	void PrizeButton(){
		//球先出来
		if(!prizeBox.open){
			prizeBox.OpenBox();
			Invoke("SplashEffect",0.8f);
			GameManager.Instance.UpdateCoin(-GameManager.mGachaGold);
		}
	}
	
		
	/// <summary>
	/// Repeats the OnEnable reset. Reactivating prizeBox runs its OnEnable and clears open only if
	/// the box had been deactivated; otherwise open keeps its value and the check below decides.
	/// </summary>
	void PrizeAgainButton(){
		//重置
		effect.SetActive(false);
		prizeBox. gameObject.SetActive(true);
		prizeLight.SetActive(true);
		prizeBoxAncthor.SetActive(true);
		splash.enabled = false;
		splash.gameObject.SetActive(false);
		BtnPre.SetActive(true);
		BtnBehind.SetActive(false);
		buttomTip.gameObject.SetActive(false);
		
		if(character != null){
			Destroy(character.gameObject);
		}
		
		//球先出来
		if(!prizeBox.open){
			prizeBox.OpenBox();
			Invoke("SplashEffect",0.8f);
			GameManager.Instance.UpdateCoin(-GameManager.mGachaGold);
		}
	}
	
	//游戏开始
	void PlayButton(){
		// After a draw, PlayButton saves and makes the won character current. Without a draw, it
		// closes the panel and shows the end panel.
		if(randCharacter){
			GameManager.Instance.SaveData();
			GameManager.mCurrentCharId = randCharacterId;
		}else{
			this.gameObject.SetActive(false);
			GameManager.Instance.endPanel.Show();
		}
	}
	
	//分享
	void ShareButton(){
		
	}
	
	//取消
	void CloseButton(){
		this.gameObject.SetActive(false);
		GameManager.Instance.endPanel.Show();
	}
}
