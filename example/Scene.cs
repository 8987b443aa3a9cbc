// The engine player's part: builds the scene that the scripts read (art and sounds are blank
// placeholders with names), runs the commands typed on standard input as frames, and prints one
// line of what a player would see after each.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Owns the scene for one run. The constructor builds every object and wires the scripts, and Run
/// turns one typed command into frames followed by one status line.
/// </summary>
public class Scene
{
	public readonly GUIManager gui;
	public readonly InputManager input;
	public readonly Gameplay gameplay;
	public readonly AudioManager audio;
	public readonly GameObject mainMenu, optionsMenu, gameGUI, otherGames, googlePlus, rateThisApp;
	public readonly SquaredLogoMovement logo;
	public readonly WallColors2 walls2;
	public readonly TitleScreenButtonColors titleColors;
	public readonly GameObject wallsStationary, leftWall, rightWall, stationaryLeft, background, border, hint;
	/// <summary>
	/// Labels paired with objects. Status prints, in this order, the labels of those active in the
	/// hierarchy, which is the bracketed list the tests match at the start of a line.
	/// </summary>
	readonly (string, GameObject)[] shown;

	static readonly Color[] palette =
	{
		new Color(0.91f, 0.30f, 0.24f), new Color(0.90f, 0.49f, 0.13f), new Color(0.95f, 0.77f, 0.06f),
		new Color(0.18f, 0.80f, 0.44f), new Color(0.10f, 0.74f, 0.61f), new Color(0.20f, 0.60f, 0.86f),
		new Color(0.61f, 0.35f, 0.71f), new Color(0.91f, 0.26f, 0.58f), new Color(0.58f, 0.65f, 0.65f),
	};

	public Scene()
	{
		// Camera.main looks up the MainCamera tag, and Press and the tests convert world points to
		// screen points through that camera.
		var camera = Make("Main Camera", null, 0, 0, "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.localPosition = new Vector3(0, 0, -35);

		background = Make("Background", null, 0, 0, null, true);
		var layer = background.AddComponent<SetRenderingLayer>();
		layer.sortingLayer = "Background";
		layer.sortingOrder = -10;

		// The menus, parents of their buttons.
		mainMenu = Make("Main Menu");
		var mainButtons = new[]
		{
			Button("PlayNow", mainMenu, 0, 1), Button("Options", mainMenu, 0, -0.5f),
			Button("LeaderBoards", mainMenu, -1.5f, -2), Button("Achievements", mainMenu, 1.5f, -2),
			Button("RateThisApp", mainMenu, -1.5f, -3.2f), Button("TweetScore2", mainMenu, 1.5f, -3.2f),
			Button("Twitter", mainMenu, -1.5f, -4.3f), Button("Website", mainMenu, 1.5f, -4.3f),
		};
		border = Make("Border", mainMenu.transform, 0, 0, null, true);
		border.AddComponent<FadeInOut>();
		var logoObject = Make("Logo", mainMenu.transform, -1, 2.5f);
		logo = logoObject.AddComponent<SquaredLogoMovement>();
		logo.speed = 0.02f;
		logo.xMin = -1;
		logo.xMax = 1;
		logo.yMin = 2.5f;
		logo.yMax = 3.5f;
		logo.colors = palette;
		logo.logos = new[] { Make("Logo A", logoObject.transform, 0, 0, null, true).transform, Make("Logo B", logoObject.transform, 0, 0.5f, null, true).transform };

		// Parked 10 above the main menu. At rest the status reads menus 0.0/10.0, and with the
		// options in view it reads -10.0/0.0.
		optionsMenu = Make("Options Menu", null, 0, 10);
		optionsMenu.SetActive(false);
		Button("BackOptions", optionsMenu, 0, -4.3f);
		var audioButton = Button("AudioEnabler", optionsMenu, -1.5f, 2);
		var musicButton = Button("MusicEnabler", optionsMenu, 1.5f, 2);
		var gPlusButton = Button("GPlusToggle", optionsMenu, -1.5f, 0.5f);
		var adsButton = Button("AdsLocation", optionsMenu, 1.5f, 0.5f);
		var noAds = Button("NoAds", optionsMenu, -1.5f, -1);
		Button("RestorePurchase", optionsMenu, 1.5f, -1);
		Button("TweetScore", optionsMenu, 0, -2.5f);
		var noAdsThanks = Make("No Ads Thanks", optionsMenu.transform, -1.5f, -1);
		noAdsThanks.SetActive(false);
		var optionsBest = Make("Best Score", optionsMenu.transform, 0, 3.5f).AddComponent<TextMesh>();

		gameGUI = Make("Game GUI");
		gameGUI.SetActive(false);
		var replay = Button("GoButton", gameGUI, -1, -1);
		var back = Button("BackFromGame", gameGUI, 1, -1);
		var score = Make("Score", gameGUI.transform, 0, 4);
		var highScore = Make("High Score", gameGUI.transform, 0, 1);
		hint = Make("Hint", gameGUI.transform, 0, -4, null, true);
		var fadeIn = hint.AddComponent<FadeInAfterTime>();
		fadeIn.howLong = 1;
		fadeIn.max = 1;

		otherGames = Make("Other Games");
		otherGames.SetActive(false);
		Button("closeOtherLORSADEX", otherGames, 0, -3);

		googlePlus = Make("Google Plus Question");
		// Two buttons share this name. Run finds only active ones and takes the first, so which
		// one a click reaches depends on the panel showing.
		Button("GPlusToggle", googlePlus, -1.2f, 0.2f);
		Button("Back", googlePlus, 1.2f, 0.2f);
		rateThisApp = Make("Rate Question");
		Button("RateThisApp2", rateThisApp, -1.2f, 0.2f);
		Button("BackRate", rateThisApp, 1.2f, 0.2f);

		// The walls: the first at the screen's edges, the second (stationary) shown in the game.
		leftWall = Make("Left Wall", null, -3, 0, null, true);
		rightWall = Make("Right Wall", null, 3, 0, null, true);
		wallsStationary = Make("Walls Stationary");
		wallsStationary.SetActive(false);
		stationaryLeft = Make("Stationary Left", wallsStationary.transform, -2.7f, 0, null, true);
		var stationary = new[] { stationaryLeft.transform, Make("Stationary Right", wallsStationary.transform, 2.7f, 0, null, true).transform };

		// Sounds: one source an object; music2 holds the menu tracks.
		var menuMusic = Source("Menu Music", "music2_0");
		var gameMusic = Source("Game Music", "gameMusic");

		// Prefabs, kept out of the scene.
		var explosion = EngineHost.Prefab("Explosion");
		explosion.tag = "Explosion";
		explosion.AddComponent<SpriteRenderer>();
		explosion.AddComponent<DestroyAfterTime>();
		var point = EngineHost.Prefab("Point");
		point.tag = "Point";
		point.AddComponent<SpriteRenderer>();
		point.AddComponent<FadeAfterTime>().howLong = 0.25f;
		var timer = EngineHost.Prefab("Timer Particle");
		timer.tag = "Timer";
		timer.AddComponent<SpriteRenderer>();
		timer.AddComponent<SimpleRotate>().speed = 5;
		timer.AddComponent<FadeAfterTime>();

		var player = Character("Player", "PlayerChar");
		var playerScript = player.AddComponent<PlayerScript>();
		playerScript.explosion = explosion;
		playerScript.atomic = Make("Atomic", player.transform, 0, 0, null, true);

		var enemies = new[]
		{
			Character("Enemy01", "EnemyChar").AddComponent<Enemy01Script>().gameObject,
			Character("Enemy02", "EnemyChar").AddComponent<Enemy02Script>().gameObject,
			Character("Enemy03", "EnemyChar").AddComponent<Enemy03Script>().gameObject,
			Character("Enemy04", "EnemyChar").AddComponent<Enemy04Script>().gameObject,
			Character("Enemy05", "EnemyChar").AddComponent<Enemy05Script>().gameObject,
			Character("Enemy06", "EnemyChar").AddComponent<Enemy06Script>().gameObject,
		};
		enemies[0].GetComponent<Enemy01Script>().explosion = explosion;
		enemies[1].GetComponent<Enemy02Script>().explosion = explosion;
		enemies[2].GetComponent<Enemy03Script>().explosion = explosion;
		enemies[3].GetComponent<Enemy04Script>().explosion = explosion;
		enemies[4].GetComponent<Enemy05Script>().explosion = explosion;
		enemies[5].GetComponent<Enemy06Script>().explosion = explosion;

		// Six prefabs over four tags, with Power02 and Power03 twice each, all driven by
		// Power01Script. Status lists them by the four tags.
		var pickups = new[] { "Power01", "Power02", "Power03", "Power04", "Power02", "Power03" }.Select(tag =>
		{
			var pickup = Character(tag, tag);
			var power = pickup.AddComponent<Power01Script>();
			power.explosion = explosion;
			power.timerParticle = timer;
			var pulse = pickup.AddComponent<ExpandContract>();
			pulse.lowScale = 0.1f;
			pulse.highScale = 0.13f;
			return pickup;
		}).ToArray();

		// The scripts, in the order the engine runs them.
		gui = Make("GUIManager").AddComponent<GUIManager>();
		gui.mainMenu = mainMenu;
		gui.optionsMenu = optionsMenu;
		gui.gameGUI = gameGUI;
		gui.otherLORSADEX = otherGames;
		gui.scoreVisible = score;
		gui.googlePlus = googlePlus;
		gui.rateThisApp = rateThisApp;
		gui.GPlusToggleButton = gPlusButton.GetComponent<SpriteRenderer>();
		gui.GPlusToggleButtonTextures = Sprites("gPlusOn", "gPlusOff");
		gui.audioButton = audioButton.GetComponent<SpriteRenderer>();
		gui.audioButtonTextures = Sprites("audioOn", "audioOff");
		gui.musicButton = musicButton.GetComponent<SpriteRenderer>();
		gui.musicButtonTextures = Sprites("musicOn", "musicOff");
		gui.noAds = noAds.transform;
		gui.noAdsThanks = noAdsThanks.transform;
		gui.playerBestScoreText = optionsBest;
		gui.adsLocationButton = adsButton.GetComponent<SpriteRenderer>();
		gui.adsLocationButtonTextures = Sprites("adsLocation1", "adsLocation0");
		gui.toLeft = new[] { score.transform };
		gui.temp = Make("Temp").transform;
		gui.wallsStationary = wallsStationary;
		gui.leftWall = leftWall;
		gui.rightWall = rightWall;
		// One source stands for musicPlayer and every GameMusicPlayer2. Pitch changes and stops
		// from any of the three scripts therefore land on the menu music.
		gui.GameMusicPlayer2 = menuMusic.gameObject;

		input = Make("InputManager").AddComponent<InputManager>();
		input.guiManager = gui;

		audio = Make("AudioManager").AddComponent<AudioManager>();
		audio.musicPlayer = menuMusic;
		audio.GameMusicPlayer2 = menuMusic;
		audio.GameMusicPlayer = gameMusic;
		audio.buttonPlayer = Source("Button Sound");
		audio.ScorePlayer = Source("Score Sound");
		audio.FailPlayer = Source("Fail Sound");
		audio.GlassBreakPlayer = Source("Glass Sound");
		audio.ExpandPopPlayer = Source("Pop Sound");
		audio.TickTockPlayer = Source("Tick Tock Sound");
		audio.AtomicPlayer = Source("Atomic Sound");
		audio.menuClickClip = Clip("menuClick");
		audio.successJump = new[] { Clip("jumpTop"), Clip("jumpBottom") };
		audio.expandPop = Clip("expandPop");
		audio.fail = Clip("fail");
		audio.glassBreak = new[] { Clip("glassBreak0"), Clip("glassBreak1") };
		audio.tickTock = Clip("tickTock");
		audio.music2 = new[] { Clip("music2_0"), Clip("music2_1"), Clip("music2_2"), Clip("music2_3") };
		audio.atomic = Clip("atomic");

		gameplay = Make("Gameplay").AddComponent<Gameplay>();
		gameplay.mainCamera = camera;
		gameplay.replayButton = replay;
		gameplay.backButton = back;
		gameplay.GameMusicPlayer = gameMusic.gameObject;
		gameplay.GameMusicPlayer2 = menuMusic.gameObject;
		gameplay.scoreVisible = score;
		gameplay.highScoreVisible = highScore;
		gameplay.playerScoreText = score.AddComponent<TextMesh>();
		gameplay.playerHighScoreText = highScore.AddComponent<TextMesh>();
		gameplay.playerToSpawn = player;
		gameplay.playerSpeed = 20;
		gameplay.enemyToSpawn = enemies;
		gameplay.pointToSpawn = pickups;
		gameplay.playerPoint = point;

		// WallColors2 reads WallColors.setColor before WallColors clears it, so it comes first.
		walls2 = Make("Wall Colors 2").AddComponent<WallColors2>();
		// Halved, index for index with palette, so one colour number picks matching shades: the
		// first, (0.91, 0.30, 0.24), becomes (0.455, 0.15, 0.12).
		walls2.colors = palette.Select(c => new Color(c.r / 2, c.g / 2, c.b / 2)).ToArray();
		walls2.walls = stationary;
		var walls = Make("Wall Colors").AddComponent<WallColors>();
		walls.colors = palette;
		walls.walls = new[] { leftWall.transform, rightWall.transform };
		walls.white = new Color(1, 1, 1);

		var flash = Make("Atomic Flash").AddComponent<AtomicFlashScript>();
		flash.colors = palette;
		flash.walls = stationary;

		titleColors = Make("Title Colors").AddComponent<TitleScreenButtonColors>();
		titleColors.colors = palette;
		titleColors.buttons = mainButtons.Select(b => b.transform).ToArray();

		// A factor for each aspect: its width over that of 9:16.
		var resolution = Make("ResolutionManager").AddComponent<ResolutionManager>();
		resolution.toScale = new[] { background.transform };
		resolution.toReposition = new[] { highScore.transform };
		resolution.toCenter = new Transform[0];
		// For example, 3:4 is 0.75 over 0.5625, which gives 1.33, and 16:9 is 1.778 over 0.5625,
		// which gives 3.16.
		resolution.scale4x5 = 1.42f;
		resolution.scale3x4 = 1.33f;
		resolution.scale2x3 = 1.18f;
		resolution.scale10x16 = 1.11f;
		resolution.scale9x16 = 1;
		resolution.scale16x9 = 3.16f;
		resolution.scale3x5 = 1.07f;
		resolution.scaleNOOKTablet = 1.04f;
		resolution.scaleNOOKTablet2 = 0.96f;

		Make("Explosion Spawner").AddComponent<explosionSpawner>().explosion = explosion;

		shown = new[]
		{
			("main menu", mainMenu), ("options", optionsMenu), ("game GUI", gameGUI), ("other games", otherGames),
			("googlePlus question", googlePlus), ("rate question", rateThisApp), ("walls", wallsStationary),
			("replay", replay), ("back", back), ("score", score), ("best score", highScore),
		};
	}

	/// <summary>
	/// A root object when parent is null; x and y are local to the parent. A null tag keeps
	/// Untagged, and sprite adds a blank sprite with the object's name.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = null, bool sprite = false)
	{
		var g = new GameObject(name);
		if (tag != null)
			g.tag = tag;
		g.transform.SetParent(parent, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		if (sprite)
			g.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		return g;
	}

	static GameObject Button(string name, GameObject panel, float x, float y)
	{
		// Run matches the Button tag and this name for click and touch. The collider spans 1.2 by
		// 0.6 around the given point.
		var b = Make(name, panel.transform, x, y, "Button", true);
		b.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.6f);
		return b;
	}

	static GameObject Character(string name, string tag)
	{
		// Made as a prefab, so the scene only holds its copies, at the 0.1 scale set here.
		var c = EngineHost.Prefab(name);
		c.tag = tag;
		c.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		c.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		c.AddComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		return c;
	}

	static AudioSource Source(string name, string clip = null)
	{
		var source = Make(name).AddComponent<AudioSource>();
		if (clip != null)
			source.clip = Clip(clip);
		return source;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static Sprite[] Sprites(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

	// The first frame: the scripts start.
	public void Launch()
	{
		EngineHost.Frame();
		Console.WriteLine(Status());
	}

	public void Run(string command)
	{
		// Splits into at most two parts, so a button name may hold spaces. The Trim below drops
		// any spaces left in front of the name.
		var words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		var argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "click":
			case "touch":
				// Only buttons on active panels are found, and the first with a matching name
				// wins.
				var button = GameObject.FindGameObjectsWithTag("Button").FirstOrDefault(b => b.name == argument);
				if (button == null)
				{
					Console.WriteLine($"no button {argument} on screen");
					return;
				}
				// Stays set after this command, so a later tap uses touch or mouse as the last
				// click or touch chose.
				input.useTouch = words[0] == "touch";
				Press(button.transform.position);
				break;
			case "tap":
				// The world origin lies outside every button's box. PlayNow spans y 0.7 to 1.3,
				// Options -0.8 to -0.2, and the in-game pair x 0.4 to 1.6 either side.
				Press(new Vector3(0, 0, 0));
				break;
			case "escape":
				EngineHost.PressKey(KeyCode.Escape);
				EngineHost.Frame();
				break;
			case "wait":
				// A missing or unreadable count waits one frame, and zero or less waits none. The
				// loop stops as soon as the game quits.
				for (int i = int.TryParse(argument, out var n) ? n : 1; i > 0 && !EngineHost.quit; i--)
					EngineHost.Frame();
				break;
			default:
				Console.WriteLine("commands: click NAME, touch NAME, tap, escape, wait N");
				return;
		}
		Console.WriteLine(Status());
	}

	// Presses at a world point, and releases on the next frame: with a finger when touch is on.
	public void Press(Vector3 world)
	{
		var screen = Camera.main.WorldToScreenPoint(world);
		if (input.useTouch)
		{
			EngineHost.SetTouches(new Touch { phase = TouchPhase.Began, position = screen });
			EngineHost.Frame();
			EngineHost.SetTouches(new Touch { phase = TouchPhase.Ended, position = screen });
			EngineHost.Frame();
			EngineHost.SetTouches();
		}
		else
		{
			EngineHost.SetMouse(screen, true);
			EngineHost.Frame();
			EngineHost.SetMouse(screen, false);
			EngineHost.Frame();
		}
	}

	// One line of what a player sees.
	public string Status()
	{
		// Only live objects are found, so once the player is destroyed this is null and the line
		// reads no player.
		var player = GameObject.FindGameObjectWithTag("PlayerChar");
		var enemies = GameObject.FindGameObjectsWithTag("EnemyChar").Select(e => $" {e.name}({Place(e.transform)},{e.transform.localScale.y:0.000})");
		var pickups = new[] { "Power01", "Power02", "Power03", "Power04" }.SelectMany(t => GameObject.FindGameObjectsWithTag(t).Select(p => $" {t}({Place(p.transform)})"));
		return $"[{string.Join(", ", shown.Where(s => s.Item2.activeInHierarchy).Select(s => s.Item1))}]"
			+ $" menus {mainMenu.transform.localPosition.y:0.0}/{optionsMenu.transform.localPosition.y:0.0}"
			+ $" | score \"{gameplay.playerScoreText.text}\" | best \"{gameplay.playerHighScoreText.text}\" | options best \"{gui.playerBestScoreText.text}\""
			+ (player ? $" | player y {player.transform.position.y:0.00} scale {player.transform.localScale.y:0.000}" : " | no player")
			+ $" | enemies{string.Concat(enemies)} | pickups{string.Concat(pickups)}"
			+ $" | walls {leftWall.GetComponent<SpriteRenderer>().color} {stationaryLeft.GetComponent<SpriteRenderer>().color}"
			+ $" | sprites {gui.audioButton.sprite?.name} {gui.musicButton.sprite?.name} {gui.GPlusToggleButton.sprite?.name} {gui.adsLocationButton.sprite?.name}"
			+ $" | music pitch menu {gui.GameMusicPlayer2.GetComponent<AudioSource>().pitch:0.00} game {gameplay.GameMusicPlayer.GetComponent<AudioSource>().pitch:0.00}"
			+ $" | logo ({Place(logo.transform)}) {logo.logos[0].GetComponent<SpriteRenderer>().color}"
			+ $" | title {titleColors.buttons[0].GetComponent<SpriteRenderer>().color} | explosions {GameObject.FindGameObjectsWithTag("Explosion").Length}";
	}

	static string Place(Transform t) => $"{t.position.x:0.00},{t.position.y:0.00}";
}
