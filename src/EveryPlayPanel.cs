/*
 * Shows a recording panel whose share button and record icon follow two static flags; closing it
 * returns to the menu.
 */
using UnityEngine;

public class EveryPlayPanel : MonoBehaviour {
	/// <summary>
	/// Static, so shared by all instances; this class only reads them.
	/// </summary>
	public static bool isRecord = false;
	public static bool hasRecord = false;
	public GameObject buttonFaceCam;
	public GameObject buttonRecordShare;
	public UISprite record;
	
	void Start () {
			
	}
	
	public void Show() {
		gameObject.SetActive(true);
		buttonRecordShare.SetActive(hasRecord);
		record.spriteName = isRecord?"ButtonIcons_36":"ButtonIcons_35";
	}
	
	public void Hide() {
		gameObject.SetActive(false);
		// Hiding also brings the menu panel back, so every close goes to the menu.
		GameManager.Instance.menuPanel.Show();
	}
	
	private void ButtonClose() {
		Hide();
	}
	
	private void ButtonEPRecordStartStop() {
				record.spriteName = isRecord?"ButtonIcons_36":"ButtonIcons_35";
				buttonRecordShare.SetActive(hasRecord);
	}
	
	private void ButtonEPEverplayFeed() {
	}
	
	private void ButtonEPFace() {
	}
	
	private void ButtonEPShare() {
	}
	
	
}
