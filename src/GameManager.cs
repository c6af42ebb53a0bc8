/*
 * Holds the shared game settings. Awake publishes the object through the static instance,
 * sendDemoStat posts the game id as a form and yields the request, and playMenuSound plays clips
 * by name.
 */
using System;
using UnityEngine;

public enum VendorCode {
	Own,
	Impulse,
	GamersGate
}

public enum LicenseState {
	Valid,
	NeedsReset
}

[Serializable]
public class GameManager : MonoBehaviour {
	
	public static GameManager instance;
	
	public static LicenseState licenseState;
	
	public VendorCode vendor;
	
	public AudioClip[] menuSounds;
	
	public void Awake() {
		instance = this;
	}
	
	public System.Collections.IEnumerator sendDemoStat() {
		WWWForm form;
		WWW www;
		
		form = new WWWForm();
		form.AddField("gameid", 2);
		www = new WWW("http://games.publisher.example/demostat.asp", form);
		yield return www;
	}
	
	public void playMenuSound(string name) {
		foreach (AudioClip clip in menuSounds) {
			if (clip.name == name) {
				// Every clip with a matching name plays, so duplicate names play more than once
				// and an unknown name plays nothing.
				audio.PlayOneShot(clip);
			}
		}
	}
}
