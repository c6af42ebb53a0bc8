/*
 * Runs the start through Program.Main with scripted console input and checks the printed screens.
 * The static constructor starts an HttpListener on port 47811 and points HttpClient.DefaultProxy
 * at it, so the WWW stub's posts to the publisher address reach Answer. Answer records each
 * request's path and body in asked and replies with the shared reply text. Run resets reply, asked
 * and Application.level before every run, because these statics outlive each test.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using UnityEngine;
using Xunit;

// Runs the start; the publisher's site is a loopback listener that the proxy setting points at.
public class DemoTests {
	static HttpListener site = new HttpListener();
	static string reply = "";
	static ConcurrentQueue<string> asked = new ConcurrentQueue<string>();

	static DemoTests() {
		site.Prefixes.Add("http://+:47811/");
		site.Start();
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:47811");
		Answer();
	}

	static async void Answer() {
		while (true) {
			HttpListenerContext context = await site.GetContextAsync();
			// Entries take the form "/getprice.asp gameid=2", the path followed by the
			// form-encoded body, and the tests match whole entries.
			asked.Enqueue(context.Request.Url.AbsolutePath + " " + new StreamReader(context.Request.InputStream).ReadToEnd());
			context.Response.Close(Encoding.ASCII.GetBytes(reply), false);
		}
	}

	static string Run(string answer, string input, params string[] args) {
		StringWriter output = new StringWriter();
		reply = answer;
		asked.Clear();
		// Main's loop stops once a level is set, so a level left over from an earlier test would
		// end the run after its first second of frames.
		Application.level = null;
		// Each input line names the button clicked on the first frame of a second, and the end of
		// input stops the loop.
		Console.SetIn(new StringReader(input));
		Console.SetOut(output);
		Program.Main(args);
		return output.ToString();
	}

	[Fact]
	public void OpeningFadesInFromBlack() {
		MonoBehaviour.Frame(Program.Scene(new string[0]).OnGUI, null);
		Assert.Equal("", GUI.shown[3]);
		Assert.InRange(GUI.color.a, 0.3f, 1f);
		Assert.StartsWith("Just play the Demo | Register this Game | Buy this Game\n", Run("", ""));
	}

	[Fact]
	public void PriceNeedsADotInTheReply() {
		Assert.Contains("Buy this game for $12.5", Run("12.5", "\n\n"));
		Assert.Contains("/getprice.asp gameid=2", asked);
		Assert.DoesNotContain("$", Run("12", "\n\n"));
	}

	// Another vendor's store, during the fade-in too.
	[Fact]
	public void BuyOpensTheStore() {
		Assert.Contains("sound: Normal, opened: http://games.publisher.example/", Run("", "Buy this Game"));
		MonoBehaviour.Frame(Program.Scene(new[] { "Impulse" }).OnGUI, "Buy this Game");
		Assert.StartsWith("http://www.impulsedriven.com/", Application.url);
	}

	[Fact]
	public void DemoSendsTheStatAndLoadsTheTitle() {
		Assert.EndsWith("sound: Normal, opened: , level: _title\n", Run("", "Just play the Demo"));
		Assert.Contains("/demostat.asp gameid=2", asked);
	}

	[Fact]
	public void RegisterLoadsTheRegisterLevel() {
		string shown = Run("12.5", "Register this Game", "Impulse");
		Assert.EndsWith("sound: Normal, opened: , level: _Register\n", shown);
		Assert.DoesNotContain("$", shown);
	}

	[Fact]
	public void LicenceNeedingResetOpensTheDownloadsPageOnce() {
		string shown = Run("", "Reset Current License\nReset Current License", "NeedsReset");
		Assert.StartsWith("Just play the Demo | Important! | ", shown);
		Assert.DoesNotContain("Register this Game", shown);
		Assert.Contains("sound: Normal, opened: http://games.publisher.example/downloads.aspx, level: \n", shown);
		Assert.EndsWith("sound: , opened: , level: \n", shown);
	}
}
