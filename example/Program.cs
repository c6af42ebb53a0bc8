// The start, in the Unity player's part: a typed line clicks that button, then a second of frames is printed.
using System;
using UnityEngine;

public static class Program {
	// An argument may name a VendorCode (else the own store) or a LicenseState.
	public static demo Scene(string[] args) {
		GameManager manager = new GameManager();
		AudioClip normal = new AudioClip();
		demo screen = new demo();
		string arg = args.Length > 0 ? args[0] : "";
		
		normal.name = "Normal";
		manager.menuSounds = new AudioClip[] { normal };
		Enum.TryParse(arg, out manager.vendor);
		Enum.TryParse(arg, out GameManager.licenseState);
		manager.Awake();
		screen.Awake();
		screen.Start();
		return screen;
	}
	
	public static void Main(string[] args) {
		demo screen = Scene(args);
		string click = null;
		
		do {
			AudioSource.played = null;
			Application.url = null;
			for (int frame = 0; frame < 60; frame++) {
				MonoBehaviour.Frame(screen.OnGUI, frame == 0 ? click : null);
			}
			Console.WriteLine(string.Join(" | ", GUI.shown));
			Console.WriteLine("sound: " + AudioSource.played?.name + ", opened: " + Application.url + ", level: " + Application.level);
		} while (Application.level == null && (click = Console.ReadLine()) != null);
	}
}
