using UnityEngine;

/// <summary>
/// A coin or a swimmer on the water, taken when the player's ship touches it.
/// </summary>
public class CoinItem : MonoBehaviour
{
	public bool isSwimmer = false;
	public int value = 10;

	void Update ()
	{
		// Left behind more than 40 units, it is gone, as a cuttle is.
		if (GameManager.Instance.mPlayer != null && Vector3.Distance (transform.position, GameManager.Instance.mPlayer.transform.position) > 40) {
			Destroy (gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (!other.tag.Equals ("Player")) {
			return;
		}
		if (isSwimmer) {
			SoundManager.Instance.PlaySoundByType (GameSoundType.SaveDropper);
			GameManager.Instance.AddSaveDroperNum ();
		} else {
			SoundManager.Instance.PlaySoundByType (GameSoundType.GetCoin);
			GameManager.Instance.UpdateCoin (value);
		}
		Destroy (gameObject);
	}
}
