using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared world, PlayerPrefs and leaderboard, loads scenes with the start's
/// own builders and plays through the start's own commands.
/// </summary>
public abstract class GameTest {
	private readonly StringWriter log = new StringWriter();

	protected GameTest() {
		Player.Reset();
		PlayerPrefs.DeleteAll();
		File.Delete(Path.Combine(Application.persistentDataPath, "PlayGames.txt"));
		Store.SetPaidForTests(false);
		InterstitialAd.filled = true;
		UnityEngine.Random.InitState(3);
		Console.SetOut(log);
		Config("version=1");
	}

	/// <summary>
	/// The remote config file that the next main menu reads.
	/// </summary>
	protected static void Config(string text) {
		string path = Path.Combine(Application.persistentDataPath, "remote.txt");
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(path, text);
		Scenes.Register(new Uri(path).AbsoluteUri);
	}

	/// <summary>
	/// A score that the leaderboard already keeps, as if played on another device.
	/// </summary>
	protected static void Kept(string board, int score) {
		Directory.CreateDirectory(Application.persistentDataPath);
		File.AppendAllText(Path.Combine(Application.persistentDataPath, "PlayGames.txt"), "leaderboard " + board + " " + score + "\n");
	}

	protected static void Play(params string[] commands) {
		foreach (string command in commands) Program.Command(command);
	}

	protected string Log {
		get { return log.ToString(); }
	}

	protected static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	protected static string TextOf(string name) {
		return Find(name).GetComponent<Text>().text;
	}

	protected static void Menu() {
		Player.Load("1MainMenu");
		Play("wait 1");
	}

	/// <summary>
	/// Endless is unlocked by an arcade best over 10 pulled from the leaderboard.
	/// </summary>
	protected static void Endless() {
		Kept("YOUR_ARCADE_LEADERBOARD_ID", 11);
		Menu();
		Play("wait 2", "press MainMenu LoadScene 3Endless", "wait 1.5");
		Assert.Equal("3Endless", Player.scene);
	}

	/// <summary>
	/// Puts a live obstacle, or an object with the tag, where the character is.
	/// </summary>
	protected static GameObject Hit(string tag = "obstacle") {
		GameObject hit = Player.Objects.First(o => o.CompareTag(tag) && (tag != "obstacle" || !o.transform.parent.CompareTag("fake")));
		hit.transform.position = Find("Character").transform.position;
		Play("wait 0.04");
		return hit;
	}

	protected static bool Alive() {
		return Find("Character").GetComponent<SpriteRenderer>().enabled;
	}
}
