using UnityEngine;

/// <summary>
/// Main camera: a fixed view of the ship at the menu, then it follows the ship during a run and
/// holds where the ship ended.
/// </summary>
public class CameraFollow : MonoBehaviour
{
	public static CameraFollow Instance;

	public Vector3 menuPosition = new Vector3 (-1.8f, 4f, -18f);
	public Vector3 followOffset = new Vector3 (0f, 12f, -10f);

	private bool isFollow;

	void Awake ()
	{
		Instance = this;
	}

	public void SetCameraInit ()
	{
		isFollow = false;
		transform.position = menuPosition;
		transform.rotation = Quaternion.LookRotation (new Vector3 (-1.8f, 0, -10f) - menuPosition);
	}

	public void SetCameraStart ()
	{
		isFollow = true;
		transform.rotation = Quaternion.LookRotation (-followOffset);
	}

	public void SetCameraEnd (Vector3 position)
	{
		isFollow = false;
		transform.position = position + followOffset;
	}

	void Update ()
	{
		if (isFollow && GameManager.Instance.mPlayer != null) {
			transform.position = GameManager.Instance.mPlayer.transform.position + followOffset;
		}
	}
}
