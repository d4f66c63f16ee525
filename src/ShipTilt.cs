using UnityEngine;

public class ShipTilt : MonoBehaviour
{
	public ShipController control;
	public float degrees = 12f;

	private Transform mTrans;

	void Start ()
	{
		mTrans = transform;
	}

	void Update ()
	{
		if (control != null) {
			// Tilts the model around z by up to degrees on each side, e.g. rotRange 0.5 with 12
			// degrees gives 6.
			mTrans.localRotation = Quaternion.Euler (0f, 0f, control.rotRange * degrees);
		}
	}
}
