/*
 * Runs the settings screen. Show syncs the vibration icon, and the toggle persists under "Vibrate"
 * like MenuPanel's. The restore, remove-ads and mail buttons delegate to SDKManager or
 * GameManager, and Hide returns to the menu.
 */
using UnityEngine;

public class SettingPanel : MonoBehaviour {

	
		public UISprite VibrateIcon;
		
		void Start () {}
		
		public void Show(){
			this.gameObject.SetActive(true);
			VibrateIcon.spriteName = GameManager.Vibrate ? "zd" : "gbzd";
		}
		
		public void Hide(){
			this.gameObject.SetActive(false);
			GameManager.Instance.menuPanel.Show();
		}
		
		
		void ButtonVibrate(){
			GameManager.Vibrate = !GameManager.Vibrate;
			PlayerPrefs.SetInt("Vibrate", GameManager.Vibrate?1:0);
			PlayerPrefs.Save();
			
			VibrateIcon.spriteName = GameManager.Vibrate ? "zd" : "gbzd";
		}
		
		void ButtonRestore(){
			SDKManager.Instance.ResortProduct();
		}
		void ButtonRemoveAds(){
			GameManager.Instance.PurchaseVIP();
		}
		
		/// <summary>
		/// Application.OpenURL opens the page outside the game.
		/// </summary>
		public void BtnTermsOfService(){
			Application.OpenURL("https://static.velritro.com/privacy/intel/pcgame/tos.html");
		}
		
		public void BtnPrivacyPolicy(){
			Application.OpenURL("https://static.velritro.com/privacy/intel/pcgame/privacy.html");
		}
	
		void ButtonMail(){
			SDKManager.Instance.sendHelpToEmail();
		}
		
		void ButtonClose(){
			Hide();
			GameManager.Instance.menuPanel.Show();
		}
}
