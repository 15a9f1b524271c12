/*
 * Runs the game from console commands. Main registers one builder method per scene name with
 * SceneManager, loads the splash scene, then hands each input line to Command. Command turns a
 * line into input, a span of play time, a message to a named object, or a printed list of what the
 * camera shows. Scenes builds each scene's objects in code and sets their fields directly. For the
 * two play modes it also builds templates under an inactive holder, which the spawn managers
 * clone.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It starts the game at "0Splash" and reads one command a line:
/// wait SECONDS, tap, back, press OBJECT METHOD [ARGUMENT], look, quit.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		// Without a leading "--config PATH" pair, the config is the properties file under the
		// working directory's stubs folder, passed as a file URI. It is only stored here and
		// handed to ConfigPlayerPrefs when the main menu is built.
		string config = args.Length > 1 && args[0] == "--config" ? args[1] : new Uri(Path.GetFullPath("stubs/config/properties.txt")).AbsoluteUri;
		Scenes.Register(config);
		Player.Load("0Splash");
		string line;
		// All the work is in the condition. The loop stops when the application has quit, when
		// input ends or when Command returns false. Because && short-circuits, no further line is
		// read once the application has quit.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null && Command(line)) {
		}
	}

	/// <summary>
	/// Does one command; false on quit.
	/// </summary>
	public static bool Command(string line) {
		// RemoveEmptyEntries lets repeated spaces through. A blank line gives no words, so
		// FirstOrDefault yields null and the null case does nothing.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
		case null:
			break;
		case "wait":
			// The invariant culture reads "0.5" as half a second on any machine locale.
			Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			break;
		case "tap":
			Input.Tap();
			// Running Player.Step seconds after the input lets the game react to the tap before
			// the next command is read.
			Player.Run(Player.Step);
			break;
		case "back":
			Input.Press(KeyCode.Escape);
			Player.Run(Player.Step);
			break;
		case "press":
			// Find sees only active objects, so a hidden panel can't be pressed until it is shown.
			// With no fourth word the message carries null, which selects a method with no
			// parameters; otherwise the word is converted to that method's parameter type.
			GameObject target = GameObject.Find(words[1]);
			if (target == null) Console.WriteLine("No active object " + words[1]);
			else target.SendMessage(words[2], words.Length > 3 ? words[3] : null);
			break;
		case "look":
			Vector3 view = Camera.main.transform.position;
			Console.WriteLine("Scene " + Player.scene + ", camera at " + view);
			foreach (GameObject o in Player.Objects.ToList()) {
				// && binds tighter than ||, so any object with a Graphic is listed wherever it is,
				// and only sprites must be visible and near the camera. For example, with the
				// Arcade camera at y 3, a visible sprite at (1, 7.5) is listed (1 ≤ 3, 4.5 ≤ 5),
				// but one at y 8.5 is not.
				Graphic graphic = o.GetComponent<Graphic>();
				SpriteRenderer sprite = o.GetComponent<SpriteRenderer>();
				Vector3 at = o.transform.position;
				// A sprite shows within the camera's view, 3 units to each side and 5 up and down.
				if (graphic != null || sprite != null && sprite.isVisible && Math.Abs(at.x - view.x) <= 3 && Math.Abs(at.y - view.y) <= 5) {
					string text = o.GetComponent<Text>() == null ? "" : " \"" + o.GetComponent<Text>().text + "\"";
					// Alpha comes from the Graphic when there is one, else from the sprite's
					// color, printed with two decimals in the invariant culture.
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} at {1} alpha {2:0.00}{3}", o.name, at, graphic != null ? graphic.alpha : sprite.color.a, text));
				}
			}
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("Commands: wait SECONDS, tap, back, press OBJECT METHOD [ARGUMENT], look, quit");
			break;
		}
		return true;
	}
}

/// <summary>
/// What each scene holds, with the fields the inspector sets; prefab templates sit under an
/// inactive holder.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The config location from Main, kept until the main menu gives it to ConfigPlayerPrefs.
	/// </summary>
	private static string config;

	/// <summary>
	/// Main calls this before loading "0Splash", since each scene name is tied here to the method
	/// that builds that scene.
	/// </summary>
	public static void Register(string configUrl) {
		config = configUrl;
		SceneManager.Register("0Splash", Splash);
		SceneManager.Register("1MainMenu", MainMenu);
		SceneManager.Register("2Arcade", Arcade);
		SceneManager.Register("3Endless", Endless);
	}

	private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true) {
		var o = new GameObject(name) { tag = tag };
		// The parent is set before the position because SetParent keeps the world position.
		// Setting localPosition afterwards makes x and y relative to the parent: a label at y -4
		// under an object at y 2 sits at world y -2.
		o.transform.SetParent(parent?.transform);
		o.transform.localPosition = new Vector3(x, y, 0);
		o.SetActive(active);
		return o;
	}

	private static GameObject Label(string name, string text, GameObject parent, float y, bool active = true) {
		GameObject o = Make(name, parent, 0, y, "Untagged", active);
		o.AddComponent<Text>().text = text;
		return o;
	}

	private static GameObject Box(string name, GameObject parent, float width, float height, string tag) {
		GameObject o = Make(name, parent, 0, 0, tag);
		o.AddComponent<SpriteRenderer>();
		o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return o;
	}

	private static GameObject Line(string name, GameObject parent) {
		GameObject o = Make(name, parent);
		o.AddComponent<SpriteRenderer>();
		o.AddComponent<Line>();
		return o;
	}

	private static GameObject Particle(string name, GameObject parent, string tag) {
		GameObject o = Box(name, parent, 0.15f, 0.15f, tag);
		o.AddComponent<Rigidbody2D>();
		o.AddComponent<Particle>().force = 150;
		return o;
	}

	/// <summary>
	/// Templates receives either spawn manager only as a MonoBehaviour, so fields are set by public
	/// field name. A name the type lacks makes GetField return null and the call throw.
	/// </summary>
	private static void Set(object target, string field, object value) {
		target.GetType().GetField(field).SetValue(target, value);
	}

	/// <summary>
	/// The camera and the ScreenManager with its full-screen image.
	/// </summary>
	private static GameObject Screen(float cameraY) {
		GameObject cam = Make("Main Camera", null, 0, cameraY, "MainCamera");
		cam.AddComponent<Camera>();
		// Other code looks ScreenManager up by this name. Its opaque black image covers the screen
		// at first and fades away over 0.5 seconds.
		GameObject screen = Make("ScreenManager");
		screen.AddComponent<Image>().color = new Color(0, 0, 0, 1);
		screen.AddComponent<ScreenManager>().duration = 0.5f;
		return cam;
	}

	private static void Splash() {
		Screen(0);
		GameObject splash = Make("Splash");
		splash.AddComponent<Image>();
		splash.AddComponent<SplashScreen>().delay = 2;
	}

	private static void MainMenu() {
		// Only the main menu builds GameManager, yet Gap and Particle look it up by name during
		// play.
		GameObject manager = Make("GameManager");
		manager.AddComponent<GameManager>();
		manager.AddComponent<UserPlayerPrefs>();
		manager.AddComponent<ConfigPlayerPrefs>().externalFile = config;
		manager.AddComponent<GameServicesManager>();
		manager.AddComponent<AdmobManager>();
		manager.AddComponent<Purchaser>();
		manager.AddComponent<UnityCustomEvents>();
		manager.AddComponent<OpenURLManager>();
		manager.AddComponent<UnityAds>();
		manager.AddComponent<LocalisationTexts>();
		manager.AddComponent<MyCrossPromotion>().panel = Label("CrossPromotion", "More games", manager, -4, false);
		manager.AddComponent<AudioSource>();
		Screen(0).AddComponent<AudioSource>();

		GameObject menu = Make("MainMenu");
		Label("ArcadeButton", "Arcade", menu, 1);
		Label("OptionsButton", "Options", menu, -1);
		EndlessButtons endless = menu.AddComponent<EndlessButtons>();
		endless.endlessLocked = Label("EndlessLocked", "Endless (locked)", menu, 0, false);
		endless.endlessUnlocked = Label("EndlessUnlocked", "Endless", menu, 0, false);
		endless.endlessUnlocking = Label("EndlessUnlocking", "Endless unlocked!", menu, 0, false);
		endless.endlessUnlocking.AddComponent<Image>();
		EndlessUnlocking unlocking = endless.endlessUnlocking.AddComponent<EndlessUnlocking>();
		unlocking.endlessUnlocked = endless.endlessUnlocked;
		unlocking.sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
		unlocking.rate = 0.2f;

		// Options and the buy pop-up start inactive and are reached through fields, because Find
		// would not see them.
		OptionsButtons options = Make("Options", null, 0, 0, "Untagged", false).AddComponent<OptionsButtons>();
		options.mainMenu = menu;
		options.musicOn = Label("MusicOn", "Music: on", options.gameObject, 1, false);
		options.musicOff = Label("MusicOff", "Music: off", options.gameObject, 1, false);
		options.sfxOn = Label("SfxOn", "Sound: on", options.gameObject, 0, false);
		options.sfxOff = Label("SfxOff", "Sound: off", options.gameObject, 0, false);

		GameObject popup = Label("BuyEndless", "Unlock endless mode?", null, 0, false);
		popup.AddComponent<BuyUnlocked>().mainMenu = menu;
		MainMenuButtons buttons = menu.AddComponent<MainMenuButtons>();
		buttons.options = options.gameObject;
		buttons.unlockEndless = popup;
	}

	/// <summary>
	/// The line, hazard and power-up templates that both spawn managers take; obstacles move only
	/// where there is a character.
	/// </summary>
	private static void Templates(MonoBehaviour spawner, GameObject prefabs, EndlessCharacter character) {
		GameObject shot = Box("Shot", prefabs, 0.3f, 0.3f, "projectile");
		shot.AddComponent<ShockProjectile>();
		// Field names are built from the side, so "Right" gives freeLineRight, obstacleLineRight,
		// gapLineRight and shockRight. The spawner type needs each of these as a public field.
		foreach (string side in new[] { "Right", "Left" }) {
			Set(spawner, "freeLine" + side, Line("FreeLine" + side, prefabs));
			Set(spawner, "obstacleLine" + side, Line("ObstacleLine" + side, prefabs));
			GameObject gapLine = Make("GapLine" + side, prefabs);
			GameObject gap = Box("Gap", gapLine, 1, 0.5f, "gap");
			gap.AddComponent<Line>();
			gap.AddComponent<Gap>();
			Set(spawner, "gapLine" + side, gapLine);
			GameObject shock = Make("Shock" + side, prefabs);
			shock.AddComponent<ShockHolder>();
			// The Right head sits at x 2.5 and the Left head at x -2.5 inside its holder.
			GameObject head = Make("ShockHead", shock, side == "Right" ? 2.5f : -2.5f);
			head.AddComponent<SpriteRenderer>();
			head.AddComponent<AudioSource>();
			ShockHead shockHead = head.AddComponent<ShockHead>();
			shockHead.projectile = shot;
			shockHead.isRight = side == "Right";
			shockHead.sprites = new[] { new Sprite(), new Sprite() };
			Set(spawner, "shock" + side, shock);
		}
		GameObject particle = Particle("Particle", prefabs, "particle");
		Shield shield = Box("Shield", prefabs, 0.5f, 0.5f, "shield").AddComponent<Shield>();
		shield.particle = particle;
		shield.nrOfParticles = 4;
		Set(spawner, "shield", shield.gameObject);
		Set(spawner, "boost", Box("Boost", prefabs, 0.5f, 0.5f, "doubleJump"));
		Set(spawner, "offset", 1.5f);

		// The obstacle spawner is built at the scene root, outside the inactive Prefabs holder, so
		// it stays active.
		ObstacleSpawner obstacles = Make("Obstacles").AddComponent<ObstacleSpawner>();
		Set(spawner, "obstacles", obstacles.gameObject);
		var left = EndlessObstacleMovement.obstacle.left;
		var right = EndlessObstacleMovement.obstacle.right;
		obstacles.simpleObstacles = new[] { Obstacle("ObstacleLeft", prefabs, particle, character, "Untagged", left), Obstacle("ObstacleRight", prefabs, particle, character, "Untagged", right) };
		obstacles.otherObstacles = new[] {
			Obstacle("DoubleObstacle", prefabs, particle, character, "Untagged", EndlessObstacleMovement.obstacle.doubleLeft, EndlessObstacleMovement.obstacle.doubleRight),
			Obstacle("FakeObstacle", prefabs, particle, character, "fake", left)
		};
	}

	private static GameObject Obstacle(string name, GameObject prefabs, GameObject particle, EndlessCharacter character, string tag, params EndlessObstacleMovement.obstacle[] moves) {
		GameObject root = Make(name, prefabs, 0, 0, tag);
		Transform left = Make("LeftMarker", root, -2).transform;
		Transform center = Make("CenterMarker", root).transform;
		Transform right = Make("RightMarker", root, 2).transform;
		foreach (EndlessObstacleMovement.obstacle move in moves) {
			GameObject block = Box("Block", root, 0.6f, 0.4f, "obstacle");
			Obstacle obstacle = block.AddComponent<Obstacle>();
			obstacle.particle = particle;
			obstacle.nrOfParticles = 4;
			// A move whose name ends in "eft" puts the block at x -1, and any other move puts it
			// at +1. So doubleLeft gives -1 and doubleRight +1, and the double obstacle has a
			// block on each side.
			block.transform.localPosition = new Vector3(move.ToString().EndsWith("eft") ? -1 : 1, 0, 0);
			// Arcade passes no character, so its blocks get no movement. In Endless the character
			// lives outside the templates, so cloned blocks keep pointing at it.
			if (character != null) {
				EndlessObstacleMovement movement = block.AddComponent<EndlessObstacleMovement>();
				movement.myObstacle = move;
				movement.leftMarker = left;
				movement.centerMarker = center;
				movement.rightMarker = right;
				movement.character = character;
			}
		}
		return root;
	}

	private static void Arcade() {
		Screen(3);
		// The templates are active themselves but hidden by this inactive holder. A clone has no
		// parent and keeps its own activeSelf, so it comes out active.
		GameObject prefabs = Make("Prefabs", null, 0, 0, "Untagged", false);
		SpawnManager spawn = Make("SpawnManager").AddComponent<SpawnManager>();
		Templates(spawn, prefabs, null);
		spawn.endLineOffset = 0.5f;
		spawn.lineStart = Line("LineStart", prefabs);
		spawn.lineStartOffset = -1.5f;
		spawn.lineEndRight = Line("LineEndRight", prefabs);
		spawn.lineEndLeft = Line("LineEndLeft", prefabs);
		GameObject timesUp = Make("TimesUp");
		timesUp.AddComponent<TimesUp>().timesUp = Label("TimesUpLabel", "Time's up!", timesUp, 2);
		Label("LevelText", "Level", null, 4).AddComponent<Fade>();
	}

	private static void Endless() {
		// The camera sits 2.66 above the character's start at y -1.5, which puts it at y 1.16.
		GameObject cam = Screen(-1.5f + 2.66f);
		GameObject prefabs = Make("Prefabs", null, 0, 0, "Untagged", false);
		GameObject character = Box("Character", null, 1, 1, "Untagged");
		character.transform.localPosition = new Vector3(0, -1.5f, 0);
		// At scale 0.4 the 1 by 1 box collides as 0.4 by 0.4, and the children made below share
		// that scale.
		character.transform.localScale = Vector3.one * 0.4f;
		character.AddComponent<Rigidbody2D>().isKinematic = true;
		EndlessCharacter player = character.AddComponent<EndlessCharacter>();
		Templates(Make("SpawnManager").AddComponent<EndlessSpawnManager>(), prefabs, player);
		player.scoreTxt = Label("Score", "0", null, 5).GetComponent<Text>();
		player.duration = 0.25f;
		player.cam = cam;
		player.circle = Make("ShieldCircle", character, 0, 0, "Untagged", false);
		player.circle.AddComponent<SpriteRenderer>();
		Shielded shielded = player.circle.AddComponent<Shielded>();
		shielded.particle = Particle("ShieldParticle", prefabs, "particle");
		shielded.nrOfParticles = 4;
		player.particle = Particle("CharacterParticle", prefabs, "characterParticle");
		player.nrOfParticles = 6;
		player.jumpSound = Make("JumpSound", character).AddComponent<AudioSource>();
		player.levelCompleteSound = Make("LevelCompleteSound", character).AddComponent<AudioSource>();
		player.breakSound = Make("BreakSound", character).AddComponent<AudioSource>();
		player.pause = Label("Pause", "Paused", null, 0, false);

		EndlessGameOver gameOver = Make("GameOver").AddComponent<EndlessGameOver>();
		player.gameOver = gameOver.gameObject;
		gameOver.character = character;
		gameOver.revive = Label("Revive", "Revive? Watch a video", gameOver.gameObject, 0, false);
		gameOver.scoreScreen = Make("ScoreScreen", gameOver.gameObject, 0, 0, "Untagged", false);
		gameOver.score = Label("FinalScore", "", gameOver.scoreScreen, 1).GetComponent<Text>();
		gameOver.bestScore = Label("BestScore", "", gameOver.scoreScreen, 0).GetComponent<Text>();
	}
}
