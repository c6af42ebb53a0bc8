// Stand-in of the Unity engine and its script runtime (the host, not rebuilt): only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Net.Http;
using System.Threading;

namespace UnityEngine {
	public class MonoBehaviour {
		static List<IEnumerator> running = new List<IEnumerator>();
		static Stopwatch clock = Stopwatch.StartNew();
		public AudioSource audio = new AudioSource();

		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) {
				running.Add(routine);
			}
		}

		// A frame (1/60 s, capped at 1/3 s as in the engine): steps the coroutines, then draws the screen.
		public static void Frame(Action onGUI, string click) {
			Thread.Sleep(16);
			Time.deltaTime = Math.Min((float)clock.Elapsed.TotalSeconds, 1 / 3f);
			clock.Restart();
			// Steps each coroutine once a frame whatever it yielded, unlike Unity, which holds a
			// coroutine that yields a WWW until the download is done.
			foreach (IEnumerator routine in running.ToArray()) {
				if (!routine.MoveNext()) {
					running.Remove(routine);
				}
			}
			GUI.shown.Clear();
			GUI.click = click;
			onGUI();
		}
	}

	public class AudioClip {
		public string name;
	}

	public class AudioSource {
		public static AudioClip played;

		public void PlayOneShot(AudioClip clip) {
			played = clip;
		}
	}

	public class GUISkin {
	}

	public class GUIStyle {
		/// <summary>
		/// Gives an empty style and ignores the name, unlike Unity, which looks the name up in the
		/// current skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) {
			return new GUIStyle();
		}
	}

	public struct Rect {
		public Rect(float x, float y, float width, float height) {
		}
	}

	public struct Color {
		public float a;
	}

	public static class GUI {
		public static GUISkin skin;
		public static Color color;
		public static List<string> shown = new List<string>();
		public static string click;

		public static bool Button(Rect position, string text, GUIStyle style) {
			shown.Add(text);
			return text == click;
		}

		public static void Box(Rect position, string text, GUIStyle style) {
			shown.Add(text);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			shown.Add(text);
		}
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Application {
		public static string level;
		public static string url;

		public static void LoadLevel(string name) {
			level = name;
		}

		public static void OpenURL(string address) {
			url = address;
		}
	}

	public class WWWForm {
		public Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string name, int value) {
			fields[name] = value.ToString();
		}
	}

	public class WWW {
		static HttpClient client = new HttpClient();
		public volatile float progress;
		public string error;
		public string data;

		public WWW(string url, WWWForm form) {
			Post(url, form);
		}

		public bool isDone => progress >= 1f;

		async void Post(string url, WWWForm form) {
			try {
				HttpResponseMessage reply = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				data = await reply.Content.ReadAsStringAsync();
				if (!reply.IsSuccessStatusCode) {
					error = reply.StatusCode.ToString();
				}
			} catch (Exception e) {
				error = e.Message;
			}
			progress = 1f;
		}
	}
}

namespace UnityScript.Lang {
	public static class UnityBuiltins {
		public static float parseFloat(string value) {
			return float.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
