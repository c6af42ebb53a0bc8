/*
 * Drives the demo screen, which fades in from black and offers buttons to play the demo, register
 * or reset a license, and buy the game. Awake picks the purchase link from the vendor and, for the
 * default vendor only, starts a price lookup that may replace the buy button text. The shared
 * okToClick flag lets only the first accepted navigation click act. The fader value is stepped by
 * the doFader coroutine and read by OnGUI, which draws a black overlay at that opacity.
 */
using System;
using UnityEngine;

[Serializable]
public class demo : MonoBehaviour {
	
	public GUISkin mySkin;
	
	private float fader;
	
	private bool okToClick;
	
	private float price;
	
	private string buy_string;
	
	private string buy_link;

	public demo() {
		fader = 1f;
		okToClick = true;
		price = 0f;
		buy_string = "Buy this Game";
		buy_link = "http://games.publisher.example/stuntmania.aspx";
	}
	
	/// <summary>
	/// Only the default vendor queries a price, so the other vendors keep the initial "Buy this
	/// Game" label.
	/// </summary>
	public void Awake() {
		switch (GameManager.instance.vendor) {
			case VendorCode.Impulse:
				buy_link = "http://www.impulsedriven.com/stuntmania/";
				break;
			case VendorCode.GamersGate:
				buy_link = "http://www.gamersgate.com/DDB-SM/stuntmania";
				break;
			default:
				buy_link = "http://games.publisher.example/stuntmania.aspx";
				StartCoroutine(getPrice());
				break;
		}
	}
	
	public void Start() {
		StartCoroutine(doFader(@"IN"));
	}
	
	public System.Collections.IEnumerator getPrice() {
		string url;
		WWWForm form;
		float timeCounter;
		WWW www;

		{
			url = "http://games.publisher.example/getprice.asp";
			form = new WWWForm();
			
			form.AddField("gameid", 2);
			
			timeCounter = 0f;
			
			www = new WWW(url, form);
		}
		// Waits one frame at a time until the download completes or about five seconds of summed
		// frame time pass.
		while (!((www.progress >= 1f) || (timeCounter >= 5))) {
			timeCounter += Time.deltaTime;
			yield return null;
		}
		// The label changes only after a finished, error-free reply that contains a period; for
		// example, "9.99" becomes "Buy this game for $9.99".
		if (!((www.progress < 1f) || !(www.error == null))) {
			if (www.isDone && www.data.IndexOf(@".") > -1) {
				this.price = UnityScript.Lang.UnityBuiltins.parseFloat(www.data);
				this.buy_string = (@"Buy this game for $" + this.price);
			}
		}
	}
	
	/// <summary>
	/// Fades at 2 units per second, so each fade takes about half a second; an unrecognised dir
	/// leaves fader untouched.
	/// </summary>
	public System.Collections.IEnumerator doFader(string dir) {
		if (dir == @"IN") {
			this.fader = 1f;
			while (this.fader > 0f) {
				this.fader = this.fader - Time.deltaTime * 2;
				yield return null;
			}
		} else if (dir == @"OUT") {
			this.fader = 0f;
			while (this.fader < 1f) {
				this.fader = this.fader + Time.deltaTime * 2;
				yield return null;
			}
			Application.LoadLevel(@"_title");
		} else if (dir == @"REGISTER") {
			this.fader = 0f;
			while (this.fader < 1f) {
				this.fader = this.fader + Time.deltaTime * 2;
				yield return null;
			}
			Application.LoadLevel(@"_Register");
		}
	}
	
	public void OnGUI() {
		GUI.skin = mySkin;
		
		// okToClick is tested after GUI.Button, so the button is still drawn once clicks are
		// locked out.
		if (GUI.Button(new Rect((Screen.width - 270), (Screen.height - 56), 250, 46), @"Just play the Demo", @"Main_Button_Huge_46_dull") && okToClick) {
			okToClick = false;
			GameManager.instance.StartCoroutine(GameManager.instance.sendDemoStat());
			GameManager.instance.playMenuSound(@"Normal");
			StartCoroutine(doFader(@"OUT"));
		}
		// The reset button takes the place of the register button at the same position.
		if (GameManager.licenseState == LicenseState.NeedsReset) {
			GUI.Box(new Rect(Screen.width / 2 - 320, Screen.height - 160, 640, 80), @"Important!", @"Important");
			GUI.Label(new Rect(Screen.width / 2 - 300, Screen.height - 145, 600, 70), @"This game is currently activated on another computer.
Please login to the Quamelin Website and reset your license from your LICENSES Page.", @"labelC");
			if (GUI.Button(new Rect(Screen.width / 2 - 115, Screen.height - 56, 230, 46), @"Reset Current License", @"Main_Button_Huge_46_red") && okToClick) {
				okToClick = false;
				GameManager.instance.playMenuSound(@"Normal");
				Application.OpenURL(@"http://games.publisher.example/downloads.aspx");
			}
		} else if (GUI.Button(new Rect(Screen.width / 2 - 115, Screen.height - 56, 230, 46), @"Register this Game", @"Main_Button_Huge_46_yellow") && okToClick) {
			okToClick = false;
			GameManager.instance.playMenuSound(@"Normal");
			StartCoroutine(doFader(@"REGISTER"));
		}
		// This button is not gated by okToClick, so it stays usable during a fade.
		if (GUI.Button(new Rect(20, Screen.height - 56, 250, 46), buy_string, @"Main_Button_Huge_46_yellow")) {
			GameManager.instance.playMenuSound(@"Normal");
			Application.OpenURL(buy_link);
		}
		// The overlay is drawn last so it covers every button.
		if (this.fader > 0f) {
			float alpha;
			Color temp;
			alpha = fader;
			temp = GUI.color;
			temp.a = alpha;
			GUI.color = temp;
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, @"black");
		}
	}
	
	public void Main() {
	}
}
