using UnityEngine;

/// <summary>
/// Spawns coins and swimmers on a timer just ahead of the player, so that sailing on picks them
/// up.
/// </summary>
public class CoinManager : MonoBehaviour
{
	public static CoinManager Instance;
	public CoinItem coinPrefab;
	public CoinItem swimmerPrefab;

	public float creatDelay = 2;
	public float creatSpeed = 3;

	void Awake ()
	{
		Instance = this;
	}

	public void CreateCoin ()
	{
		if (GameManager.Instance.mPlayer == null) {
			return;
		}
		Transform playerTransform = GameManager.Instance.mPlayer.transform;

		// One pickup in three is a swimmer.
		CoinItem item = Instantiate (Random.Range (0, 3) == 0 ? swimmerPrefab : coinPrefab);
		item.transform.parent = transform;
		item.transform.position = playerTransform.position + playerTransform.forward * 15f
			+ playerTransform.rotation * new Vector3 (Random.Range (-8f, 8f), 0, 0);
	}

	public void StartCreateCoin ()
	{
		InvokeRepeating ("CreateCoin", creatDelay, creatSpeed);
	}

	public void StopCreateCoin ()
	{
		CancelInvoke ("CreateCoin");
	}
}
