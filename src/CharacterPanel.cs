/*
 * Runs a character picker: a horizontal row of character models that the player drags to choose,
 * buy or play one. Awake clones each prefab under characterAnchor, charGap apart, and records for
 * each index the anchor position that brings that character to x 0. OnEnable centres the current
 * character. Update turns mouse drags into anchor movement with momentum and spring-back at the
 * ends, then snaps to the nearest slot. When the slot changes, Update swaps the centred model with
 * a placeholder transform so the model can be tweened forward. ChangeUIState shows the lock or
 * unlock controls from players[indexSelect].isLock, which UpdateCharacters fills from
 * GameManager's character data, and CharacterSel buys, plays or switches to the selected
 * character.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterPanel : MonoBehaviour {

	public List<Character> playerPrefabs;
	public Transform characterAnchor;
	private Vector3 getMousePos;
	public Light characterLight;
	public UILabel characterName;
	public GameObject unLockAnchor;
	public GameObject lockAnchor;
	public GameObject playButton;
	public UILabel priceLabel;
	public GameObject playIcon;
	public UILabel countLabel;
	public GameObject unLockEffect;
	private List<Character> players;
	private List<Vector3> points;
	/// <summary>
	/// Index of the slot the anchor is settling on; Awake and OnEnable start it at the current
	/// character, or at 0 if no id matches.
	/// </summary>
	private int indexSelect = 0;
	/// <summary>
	/// Index whose model was last brought forward, so Update can send that model back when the
	/// selection moves.
	/// </summary>
	private int latestIndexSelect = 0;
	/// <summary>
	/// Spacing between models in local units; also scales the snap threshold of 0.6 * charGap in
	/// Update.
	/// </summary>
	private float charGap = 0.8f;
	public Camera mUICamera;
	/// <summary>
	/// Anchor x runs from -allCharactersShowLength to 0. With 5 prefabs it is (5 - 1) * 0.8 = 3.2.
	/// </summary>
	protected float allCharactersShowLength;
	protected Plane touchPlane;
	protected bool lockInput;
	protected bool dragging;
	protected Vector3 startPos;
	protected Vector3 offsetPos;
	protected Vector3 targetPos;
	protected Vector3 rootPos;
	protected float speedX;
	protected bool moreZero;
	protected Ray mouseRay;
	protected Vector3 worldPosition;
	protected float hitDist;
	protected float minXTmp;
	protected Transform centerCharacterTran;
	/// <summary>
	/// Empty transform put into the centred slot of charactersTran, so Update can tell that the
	/// selection has not changed since the last swap.
	/// </summary>
	protected Transform centerCharacterTranReplacement;
	/// <summary>
	/// Per-index model transforms, except that the centred index holds the placeholder instead of
	/// its model.
	/// </summary>
	protected Transform[] charactersTran;
	protected Vector3 centerCharacterWorldPosition;
	
	void Awake() {
        players = new List<Character>();
        points = new List<Vector3>();
		
		charactersTran = new Transform[playerPrefabs.Count];
		characterAnchor.localPosition = new Vector3(0, -0.2f, -0.8f);
		for(int i = 0; i < playerPrefabs.Count; i++) {
			Character player = Instantiate(playerPrefabs[i]);
			player.transform.parent = characterAnchor;

            // Character i sits at local x = i * charGap, and points[i].x is the negative of that,
            // so moving the anchor to points[i] cancels character i's offset.
            player.transform.localPosition = new Vector3(i * charGap, 0, 0);
			points.Add(new Vector3(-i * charGap, -0.2f, -0.8f));
            players.Add(player);
            if (GameManager.mCurrentCharId.Equals(player.id)) {
				indexSelect = i;
			}

		}

		// The placeholder is parented to the anchor so its localPosition can mirror the selected
		// slot.
		GameObject go= new GameObject("centerCharacterTranReplacement");
		centerCharacterTranReplacement = go.transform;
		centerCharacterTranReplacement.parent = characterAnchor;

		centerCharacterTran = null;
		allCharactersShowLength = (playerPrefabs.Count - 1) * charGap;
		// Plane through the origin facing +z; mouse rays are intersected with it to get world
		// points for dragging.
		touchPlane = new Plane(Vector3.forward, Vector3.zero);
	}
	void OnEnable () {
		unLockEffect.SetActive(false);
		characterLight.gameObject.SetActive(true);
		characterAnchor.gameObject.SetActive(true);
		// The current character is enlarged to 1.2 and the rest shrink to 0.6. charactersTran is
		// rebuilt from the real transforms, which drops any placeholder left from an earlier
		// showing.
		for (int i = 0; i < players.Count; i++) {
			if (GameManager.mCurrentCharId.Equals(players[i].id)) {
				indexSelect = i;
				players[i].gameObject.transform.localScale = Vector3.one * 1.2f;
			} else {
				players[i].gameObject.transform.localScale = Vector3.one * 0.6f;
			}
			charactersTran[i] = players[i].gameObject.transform;
		}
		characterAnchor.position = points[indexSelect];
		latestIndexSelect = indexSelect;
		// The slot still holds the real transform here, so the first Update takes the swap branch
		// and tweens this model forward.
		centerCharacterTran = charactersTran[indexSelect];
		centerCharacterTranReplacement.localPosition = points[indexSelect];
		UpdateCharacters();
		ChangeUIState();
	}
	
	public void Show() {
		gameObject.SetActive(true);
	}
	
	public void Hide() {
		gameObject.SetActive(false);
	}
	
	public void UpdateCharacters() {
		for (int i = 0; i < players.Count; i++) {
            Character player = players[i];

			// A character counts as unlocked only when its characterData entry prints as "True";
			// any other value locks it.
			if ((GameManager.Instance.characterData[player.id]).ToString().Equals("True")){
				player.isLock = false;
			}else{
				player.isLock = true;
			} 
			player.UpdateCharacter();

		}
	}
	
	void OnDisable () {
		// These checks skip references that are unassigned or already destroyed, which can happen
		// when the object is disabled during teardown.
		if (characterLight) {
			characterLight.gameObject.SetActive(false);
		}
		if (unLockEffect) {
			unLockEffect.SetActive(false);
		}
		if (characterAnchor) {
			characterAnchor.gameObject.SetActive(false);
		}
		// Stops a pending hide of the unlock effect that PurchaseOK scheduled.
		CancelInvoke("SetDisableEffect");
	}
	
	void Update() {
		// A press that starts over an NGUI widget sets lockInput, so button taps don't drag the
		// row. On the release frame, or any frame with the button up, the lock clears and the rest
		// of that frame is skipped.
		if (Input.GetMouseButtonDown(0) && UICamera.hoveredObject != null) {
			lockInput = true;
		}
		if (Input.GetMouseButton(0) == false || Input.GetMouseButtonUp(0)) {
			if (lockInput) {
				lockInput = false;
				return;
			}
		}
		if (!lockInput) {
			if (Input.GetMouseButtonDown(0)) {
				// The out distance from Raycast gives the point on touchPlane under the pointer.
				mouseRay = mUICamera.ScreenPointToRay(Input.mousePosition);
				touchPlane.Raycast(mouseRay, out hitDist);
				worldPosition = mouseRay.GetPoint(hitDist);
				startPos = worldPosition;
				targetPos = characterAnchor.position;
				rootPos = characterAnchor.position;
				dragging = true;
			}
			// Each held frame adds the pointer's world movement to targetPos, and the anchor's x
			// moves halfway toward it, so the row trails the finger. Only x changes.
			if (Input.GetMouseButton(0)) {
				mouseRay = mUICamera.ScreenPointToRay(Input.mousePosition);
				touchPlane.Raycast(mouseRay, out hitDist);
				worldPosition = mouseRay.GetPoint(hitDist);
				offsetPos = worldPosition - startPos;
				targetPos += offsetPos;
				startPos = worldPosition;
				rootPos.x = Mathf.Lerp(rootPos.x, targetPos.x, 0.5f);
				characterAnchor.position = rootPos;
			}
			// On release, speedX is the gap still left between targetPos.x and rootPos.x (Lerp at
			// t = 1 returns targetPos.x). Its sign is stored in moreZero and its size is capped at
			// 0.1. For example, a gap of -0.3 gives moreZero false and speedX 0.1.
			if (Input.GetMouseButtonUp(0)) {
				mouseRay = mUICamera.ScreenPointToRay(Input.mousePosition);
				touchPlane.Raycast(mouseRay, out hitDist);
				worldPosition = mouseRay.GetPoint(hitDist);
				offsetPos = worldPosition - startPos;
				targetPos += offsetPos;
				startPos = worldPosition;
				speedX = Mathf.Lerp(rootPos.x, targetPos.x, 1.0f) - rootPos.x;
				moreZero = speedX > 0;
				speedX = Mathf.Abs(speedX);
				speedX = speedX < 0.1f ? speedX : 0.1f;
				dragging = false;
			}
		}
		// After release, the anchor coasts by speedX each frame while speedX drops by 0.2 per
		// second. Past either end, the momentum is cleared and the anchor halves its distance to
		// that end every frame.
		if (!dragging) {
			rootPos = characterAnchor.position;
			if (speedX > 0) {
				rootPos.x += moreZero ? speedX : -speedX;
				characterAnchor.position = rootPos;
				speedX -= Time.deltaTime * 0.2f;
			}
			if (rootPos.x > 0) {
				speedX = 0;
				rootPos.x = Mathf.Lerp(rootPos.x, 0, 0.5f);
				characterAnchor.position = rootPos;
			} else if (rootPos.x < -allCharactersShowLength) {
				speedX = 0;
				rootPos.x = Mathf.Lerp(rootPos.x, -allCharactersShowLength, 0.5f);
				characterAnchor.position = rootPos;
			}
		}
		// Once the momentum is under 0.01, the anchor eases toward the selected slot at 10 *
		// deltaTime per frame.
		if (!dragging && Mathf.Abs(speedX) < 0.01f) {
			characterAnchor.position = Vector3.Lerp(characterAnchor.position, points[indexSelect], 10 * Time.deltaTime);
		}
		// Picks the slot whose x is nearest zero. The epsilon test keeps the first of any equal
		// candidates.
		if (indexSelect < 0) {
			float minX = float.MaxValue;
			for (int i = 0, maxi = points.Count; i < maxi; i++) {
				minXTmp = Mathf.Abs(points[i].x);
				if (minX > minXTmp && minX - minXTmp > float.Epsilon) {
					minX = minXTmp;
					indexSelect = i;
				}
			}
		} else {
			// The selection moves one slot per frame once the anchor is more than 0.6 * charGap
			// past the current slot, then returns so the next frame checks again. With charGap 0.8
			// the threshold is 0.48. If the anchor moves from points[2].x = -1.6 to -1.0, the
			// difference is 0.6, so the selection becomes 1.
			if (indexSelect - 1 >= 0) {
				if (characterAnchor.position.x - points[indexSelect].x > 0.6f * charGap) {
					indexSelect--;
					return;
				}
			}
			if (indexSelect + 1 < playerPrefabs.Count) {
				if (characterAnchor.position.x - points[indexSelect].x < -0.6f * charGap) {
					indexSelect++;
					return;
				}
			}
		}
		// On a new selection, the old model goes back into its slot and tweens to its row position
		// (-points.x = i * charGap) at scale 0.6. The new model gives up its slot to the
		// placeholder and tweens to z -1 at scale 1.2. The UI and scroll sound update once per
		// change.
		if (charactersTran[indexSelect] != centerCharacterTranReplacement) {
			if (centerCharacterTran) {
				charactersTran[latestIndexSelect] = centerCharacterTran;
				TweenPosition.Begin(centerCharacterTran.gameObject, 0.15f, new Vector3(-points[latestIndexSelect].x, 0, 0));
				TweenScale.Begin(centerCharacterTran.gameObject, 0.15f, Vector3.one * 0.6f);
			}
			centerCharacterTran = charactersTran[indexSelect];
			centerCharacterTranReplacement.localPosition = points[indexSelect];
			charactersTran[indexSelect] = centerCharacterTranReplacement;
			latestIndexSelect = indexSelect;
			TweenPosition.Begin(centerCharacterTran.gameObject, 0.15f, new Vector3(-points[indexSelect].x, 0, -1f));
			TweenScale.Begin(centerCharacterTran.gameObject, 0.15f, Vector3.one * 1.2f);
			ChangeUIState();
			SoundManager.Instance.PlaySoundByType(GameSoundType.UIScrollTap);
		} else {
			// While the selection holds, the centred model's world x is pinned to 0, so it stays
			// centred as the anchor moves.
			centerCharacterWorldPosition = centerCharacterTran.transform.position;
			centerCharacterWorldPosition.x = 0;
			centerCharacterTran.transform.position = centerCharacterWorldPosition;
		}
	}
	
	/// <summary>
	/// Waits for a press and stores its screen position, then hands over to SelectDirection.
	/// </summary>
	IEnumerator WaitInput() {
		bool input = false;
		while (!input) {
			if (Input.GetMouseButtonDown(0)) {
				getMousePos = Input.mousePosition;
				input = true;
			}
			yield return 0;
		}
		StartCoroutine(SelectDirection());
	}
	
	IEnumerator SelectDirection() {
		bool input = false;
		while (!input) {
			// Moving the pointer more than 40 pixels left selects the next index and moving it
			// right selects the previous one, each clamped to the list. A release without such
			// movement just ends the wait.
			if (Input.mousePosition.x - getMousePos.x < -40) {
				indexSelect++;
				if (indexSelect >= players.Count - 1) {
					indexSelect = players.Count - 1;
				}
				input = true;
			}
			if (Input.mousePosition.x - getMousePos.x > 40) {
				indexSelect--;
				if (indexSelect <= 0) {
					indexSelect = 0;
				}
				input = true;
			}
			if (Input.GetMouseButtonUp(0)) {
				input = true;
			}
			yield return 0;
		}
		StartCoroutine(MoveToPoint());
	}
	
	/// <summary>
	/// Eases the anchor to the slot and cross-fades the two scales until within 0.01, then snaps
	/// exactly and records the new latestIndexSelect.
	/// </summary>
	IEnumerator MoveToPoint() {
		while (Vector3.Distance(characterAnchor.position, points[indexSelect]) > 0.01f) {
			characterAnchor.position = Vector3.Lerp(characterAnchor.position, points[indexSelect], 10 * Time.deltaTime);
			players[latestIndexSelect].gameObject.transform.localScale = Vector3.Lerp(players[latestIndexSelect].gameObject.transform.localScale, Vector3.one * 0.6f, 10 * Time.deltaTime);
			players[indexSelect].gameObject.transform.localScale = Vector3.Lerp(players[indexSelect].gameObject.transform.localScale, Vector3.one * 1.2f, 10 * Time.deltaTime);
			yield return 0;
		}
		characterAnchor.position = points[indexSelect];
		latestIndexSelect = indexSelect;
		ChangeUIState();
		SoundManager.Instance.PlaySoundByType(GameSoundType.UIScrollTap);
	}
	
	private void ChangeUIState() {
		characterName.text = Language.Get("CHARPANEL_TITLE", true);
		countLabel.text = GameManager.Instance.GetUnlockCharacterNum () + "/" + playerPrefabs.Count;
		// Both anchors are hidden first so exactly one of them shows.
		unLockAnchor.SetActive(false);
		lockAnchor.SetActive(false);		
		if(players[indexSelect].isLock) {
			lockAnchor.SetActive(true);
			priceLabel.text = players[indexSelect].priceFormat;
		} else {
			unLockAnchor.SetActive(true);	
		}
	}
	
	public void CharacterSel() {
		// Three cases: a locked character is bought, the already-current character closes the
		// panel to the menu, and any other unlocked one becomes current and restarts the game.
		// SaveData runs in every case, including a purchase with too few coins.
		if (players[indexSelect].isLock) {
            // An empty price makes the purchase a no-op. Any other price must be an integer
            // string, or int.Parse throws.
            if (!players[indexSelect].priceFormat.Equals(string.Empty)) {
                int price = int.Parse(players[indexSelect].priceFormat);
                if (GameManager.Coin >= price)
                {
                    GameManager.Coin -= price;
                    // PurchaseOK keeps the last three characters of its argument, so the character
                    // id must be at least three characters long.
                    PurchaseOK(players[indexSelect].id);
                }
                else {
					SoundManager.Instance.PlaySoundByType(GameSoundType.ClickButtonWrong);
				}
			}
		} else if(GameManager.mCurrentCharId.Equals(players[indexSelect].id)) {
			
			gameObject.SetActive(false);
			GameManager.Instance.menuPanel.Show();

		} else {
            GameManager.mCurrentCharId = players[indexSelect].id;
			GameManager.Instance.GameReset();


		}
		GameManager.Instance.SaveData();
	}

    public void RestoreOK(string iapId) {
        // The last three characters select the item. "vip" sets only the VIP preference flag; any
        // other suffix also sets it, unlocks the character with that id and refreshes the UI.
        string id = iapId.Substring(iapId.Length - 3, 3);
        if (id.Equals("vip"))
        {
            PlayerPrefs.SetInt("meltavik_vip", 1);
            PlayerPrefs.Save();
        }
        else
        {
            PlayerPrefs.SetInt("meltavik_vip", 1);
            PlayerPrefs.Save();
            GameManager.Instance.UnLockCharacterById(id);
            ChangeUIState();
        }
    }

	public void setCharactersPrice(){


		Hashtable idmap = null;
		if (idmap == null || idmap.Count <= 0) {
			return;
		}

		for (int i=0; i < players.Count; i++) {
			Character player = players[i];

			string id =  "com.meltavik.pixelscar.car" + player.id;
			if (idmap[id] != null) {
				player.priceFormat = idmap[id].ToString();
			}
		}
	}



    /// <summary>
    /// With an id like "abc042", the suffix "042" is the character unlocked.
    /// </summary>
    public void PurchaseOK(string iapId) {
        string id = iapId.Substring(iapId.Length - 3, 3);

        GameManager.Instance.UnLockCharacterById(id);
		SoundManager.Instance.PlaySoundByType(GameSoundType.UIGachaResult);
		if (unLockEffect) {
			unLockEffect.SetActive(true);
			// The effect hides itself after 3 seconds through SetDisableEffect, unless OnDisable
			// cancels that first.
			Invoke("SetDisableEffect", 3);
		}
        players[indexSelect].SpeedUp();
        // UpdateCharacters must run before ChangeUIState so that isLock already reflects the
        // unlock.
        UpdateCharacters();
		ChangeUIState();
	}
	private void SetDisableEffect(){
		if (unLockEffect) {
			unLockEffect.SetActive(false);
		}
	}
	
	private void ButtonClose() {
		gameObject.SetActive(false);
		GameManager.Instance.menuPanel.Show();
	}
	public void BtnAds ()
	{
		SDKManager.Instance.PlayVideoAd (1);
	}
}
