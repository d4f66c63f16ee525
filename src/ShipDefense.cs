/*
 * Charges a shield gauge while an Enemy-tagged collider is inside this trigger and the warning
 * sprite is on screen, and drains it otherwise. A full gauge calls StartInvincible on the ship and
 * restarts from 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipDefense : MonoBehaviour
{
	public ShipController shipController;
	public SpriteRenderer spriteRender;

	public Image quanImg;

	private bool isCloseShark;

	private float progressValue;

	private float addProgressValue = 0.01f;

	void Start ()
	{
		spriteRender.enabled = false;
	}

	void OnTriggerExit (Collider other)
	{
		if (other.tag == "Enemy") {
			isCloseShark = false;
			spriteRender.enabled = false;
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Enemy") {
			isCloseShark = true;
			spriteRender.enabled = true;
		}
	}

	void OnTriggerStay (Collider other)
	{
		if (other.tag == "Enemy") {
			// Stay sets the flag again, so one enemy exiting while another remains clears it only
			// briefly.
			isCloseShark = true;
			spriteRender.enabled = true;
		}
	}

	void ImageProgress (float value)
	{
		quanImg.fillAmount = value;
	}

	void Update ()
	{
		if (shipController.isDeath) {
			isCloseShark = false;
			spriteRender.enabled = false;
			progressValue = 0f;
			ImageProgress (progressValue);
		}

		if (shipController.isDeath) {
			return;
		}

		if (shipController.isInvincible) {
			spriteRender.enabled = false;
			return;
		}

		if (isCloseShark && spriteRender.isVisible) {
			// The gauge is frame-based: 0.01 per frame fills it in 100 frames, about 1.7 s at 60
			// fps.
			progressValue += addProgressValue;
		} else {
			if (progressValue > 0) {
				progressValue -= addProgressValue;
			} else {
				progressValue = 0;
			}
		}

		ImageProgress (progressValue);

		if (progressValue >= 1) {
			shipController.StartInvincible ();
			progressValue = 0f;
		}
	}
}
