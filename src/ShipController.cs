/*
 * Moves the player ship forward every frame. It turns on keys or on the TurnLeft/TurnRight flags
 * once the Tutorial pref is set. HitToDeath spends one of three lives and starts a 3-second
 * blinking grace period. At zero lives it either hands off to GameManager's revive offer or runs
 * ToDie. PayerRevive restores lives after that offer, and ShipDefense calls StartInvincible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ArabicSupport;

public class ShipController : MonoBehaviour
{
	public float mSpeed = 0.5f;
	public float turningSpeed = 3f;
	public float dieSpeedDown = 5f;
	public float rotSpeed = 90f;
	public int life = 3;

	public GameObject meshBody;

	/// <summary>
	/// Static, so this turn multiplier is shared by every ship.
	/// </summary>
	public static float rot = 1f;
	/// <summary>
	/// Tilt amount read by ShipTilt. It resets to 0 when steering switches side and grows by
	/// deltaTime while a key is held, so 0.99 plus a 0.02 frame reaches 1.01 before growth stops.
	/// </summary>
	public float rotRange;

	public GameObject DeathFX;
	public GameObject LifeSecondFX;
	public GameObject lifeOneFX;
	public GameObject effectObj;

	[HideInInspector]
	public float mInputX;
	[HideInInspector]
	public bool isDeath = false;

	private bool isDestroy = false;

	private Transform mTrans;

	private bool tLeft = false;

	private bool tRight = false;

	private bool isHasRevive = false;
	[HideInInspector]
	public bool isRevive = false;
	[HideInInspector]
	public bool isInvincible = false;

	private bool resetSkid = false;


	void Awake ()
	{
		mTrans = transform;
	}

	void OnEnable ()
	{
		// 玩家属性重置初始化 
		isDeath = false;
		isDestroy = false;
		isRevive = false;
		life = 3;
	}

	void Start ()
	{
		effectObj.SetActive (true);
	}


	public void TurnLeft (bool left)
	{
		tLeft = left;
	}

	public void TurnRight (bool right)
	{
		tRight = right;
	}

	void Update ()
	{
		if (isDeath) {
			return;
		}
		// Steering waits until the Tutorial pref is above 0 and the game is not over; forward
		// motion continues regardless.
		if (PlayerPrefs.GetInt ("Tutorial", 0) > 0 && GameManager.Instance.mGameSate != E_GameState.GameOver) {
			if (Input.GetKey (KeyCode.A) || tLeft || Input.GetKey (KeyCode.LeftArrow)) {
				if (rotRange > 0) {
					rotRange = 0;
				}
				transform.Rotate (Vector3.up * -rotSpeed * Time.deltaTime * rot);
				if (rotRange > -1) {
					rotRange -= Time.deltaTime;
				}
			}
			if (Input.GetKey (KeyCode.D) || tRight || Input.GetKey (KeyCode.RightArrow)) {

				if (rotRange < 0) {
					rotRange = 0;
				}
				transform.Rotate (Vector3.up * rotSpeed * Time.deltaTime * rot);
				if (rotRange < 1) {
					rotRange += Time.deltaTime;
				}
			}
		}

		transform.position += transform.forward * mSpeed * Time.deltaTime;
	}


	public void HitToDeath ()
	{
		if (isInvincible) {
			return;
		}

		// isRevive marks the post-hit grace period, during which further hits are ignored.
		if (isRevive) {
			return;
		}

		if (isDeath) {
			return;
		}

		life--;
		if (GameManager.Vibrate) {

			Handheld.Vibrate ();

		}
		GameManager.Instance.gamePanel.UpdatePlayerLifeTag (life);
		if (life <= 0) {
			isDeath = true;
			SoundManager.Instance.PlaySoundByType (GameSoundType.PlayerDie);
			Instantiate (DeathFX, this.transform);
			meshBody.SetActive (false);
			// Revive is offered only above 20 points, only if PayerRevive has not run yet, and
			// only when a video ad can play.
			if (GameManager.Score > 20 && !isHasRevive && SDKManager.Instance.CanPlayVideoAd ()) {
				GameManager.Instance.GameRevive ();
			} else {
				PlayerOver ();
			}
		} else {
			SoundManager.Instance.PlaySoundByType (GameSoundType.HitShip);
			// Example: going from 3 lives to 2 shows LifeSecondFX, and going from 2 to 1 swaps it
			// for lifeOneFX.
			if (life <= 1) {
				lifeOneFX.SetActive (true);
				LifeSecondFX.SetActive (false);
			} else if (life <= 2) {
				lifeOneFX.SetActive (false);
				LifeSecondFX.SetActive (true);
			}

			isRevive = true;
			// Invoked by name, so the string must match the method name exactly.
			Invoke ("CancelReviveState", 3f);
			StartCoroutine (PlayerIsReviving ());
		}
	}

	public void StartInvincible ()
	{
		isInvincible = true;
		Invoke ("CancelInvincibleState", 3f);
		StartCoroutine (PlayerInvincibleing ());
	}

	IEnumerator PlayerInvincibleing ()
	{
		// Blinks every 0.1 s until CancelInvincibleState clears the flag, then leaves the mesh
		// shown.
		while (isInvincible) {
			meshBody.SetActive (false);
			yield return new WaitForSeconds (0.1f);
			meshBody.SetActive (true);
			yield return new WaitForSeconds (0.1f);
		}
		meshBody.SetActive (true);
	}

	void CancelInvincibleState ()
	{
		isInvincible = false;
		StopCoroutine (PlayerInvincibleing ());
	}

	IEnumerator PlayerIsReviving ()
	{
		while (isRevive) {
			meshBody.SetActive (false);
			yield return new WaitForSeconds (0.1f);
			meshBody.SetActive (true);
			yield return new WaitForSeconds (0.1f);
		}
		meshBody.SetActive (true);
	}

	void CancelReviveState ()
	{
		isRevive = false;
		StopCoroutine (PlayerIsReviving ());
	}

	public void PlayerOver ()
	{
		GetComponent<AudioSource> ().enabled = false;
	
		StartCoroutine ("ToDie");
	}

	public void PayerRevive ()
	{
		GameManager.Instance.hasRevive = true;
		life = 3;
		lifeOneFX.SetActive (false);
		LifeSecondFX.SetActive (false);
		GameManager.Instance.gamePanel.UpdatePlayerLifeTag (life);
		isHasRevive = true;
		isDeath = false;
		meshBody.SetActive (true);
		isRevive = true;
		Invoke ("CancelReviveState", 3f);
		StartCoroutine (PlayerIsReviving ());
	}

	IEnumerator ToDie ()
	{
		// The camera stops at the death position, GameOver follows 0.3 s later, and the ship is
		// destroyed 0.6 s after that.
		CameraFollow.Instance.SetCameraEnd (transform.position);
		yield return new WaitForSeconds (0.3f);
		GameManager.Instance.GameOver ();
		yield return new WaitForSeconds (0.6f);
		isDestroy = true;
		Destroy (this.gameObject);
	}

	IEnumerator ToDown (float downSpeed)
	{
		CameraFollow.Instance.SetCameraEnd (transform.position);
		yield return new WaitForSeconds (0.1f);
		GameManager.Instance.GameOver ();
		while (!isDestroy) {
			yield return new WaitForSeconds (0.1f);
			if (transform.position.y < -5f) {
				isDestroy = true;

				Destroy (this.gameObject);
				break;
			}
			// Moves downSpeed per 0.1 s step, not per second, until y is under -5.
			transform.position += Vector3.down * downSpeed;
		}

		yield return null;
	}
}
