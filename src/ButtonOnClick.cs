/*
 * Clicking sends message, with this button's GameObject as argument, to target or to itself, then
 * plays a click sound.
 */
using System;
using UnityEngine;

public class ButtonOnClick : UIButtonSound
{
	public GameObject target;

	public String message;

	private void OnClick ()
	{
		Send ();
		SoundManager.Instance.PlaySoundByType (GameSoundType.ClickButton);
	}

	private void Send ()
	{
		if (string.IsNullOrEmpty (message)) {
			return;
		}

		if (target == null) {
			target = gameObject;
		}

		// DontRequireReceiver means no error is raised when nothing handles the message.
		target.SendMessage (message, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
