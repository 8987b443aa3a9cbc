/*
 * Checks the game's player-facing features end to end. Each test launches through GameTest and
 * drives the scene with typed commands (click, wait, tap, touch, escape) or with single engine
 * frames. It then asserts on the printed sound lines, the last status line, the saved prefs file
 * and object state. A second Launch in the same test resets the statics but keeps that test's
 * prefs file, so it acts as reopening the game. Status lines begin with the visible panels in
 * brackets, which is why most checks use StartsWith on Last.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One test a job of ../shared/jobs.md, started the way a player starts it.
public class JobTests : GameTest
{
	[Fact]
	public void Job01_Launch_FirstShowsMainMenu_LaterTheOtherGamesPanel()
	{
		// With a new prefs file the main menu comes first and one opening is counted. The walls
		// are expected at ±2.8125 and the score text 0.46 inside the left wall: -2.8125 + 0.46 =
		// -2.3525.
		var first = Launch();
		Assert.StartsWith("[main menu]", Last(first));
		Assert.Contains("sound: Menu Music plays music2_0", first);
		Assert.Contains("Times Opened=1", Saved);
		Assert.Equal(-2.8125f, scene.leftWall.transform.position.x, 3);
		Assert.Equal(2.8125f, scene.rightWall.transform.position.x, 3);
		Assert.Equal(-2.8125f + 0.46f, scene.gameplay.scoreVisible.transform.position.x, 3);

		// Reopening with the saved file counts a second opening and puts the other-games panel in
		// front, which closeOtherLORSADEX dismisses.
		var later = Launch();
		Assert.StartsWith("[other games]", Last(later));
		Assert.Contains("Times Opened=2", Saved);
		Assert.StartsWith("[main menu]", Last(Run("click closeOtherLORSADEX")));
	}

	[Fact]
	public void Job02_PlayNow_SlidesMenusUpAndStartsTheRound()
	{
		Launch();
		var play = Run("click PlayNow");
		Assert.Contains("sound: Button Sound plays menuClick", play);
		Assert.Contains("sound: Game Music plays gameMusic", play);
		Assert.StartsWith("[main menu, game GUI, walls]", Last(play));
		Assert.Equal(new Vector3(0, -2.5f, 0), Player.transform.position);
		// After one wait the main menu should be 0.4 higher. After 30 more waits the menu
		// positions read 10.0/20.0, against 0.0/10.0 on the main menu as Job09 shows.
		var y = scene.mainMenu.transform.localPosition.y;
		Run("wait 1");
		Assert.Equal(y + 0.4f, scene.mainMenu.transform.localPosition.y, 3);
		Assert.StartsWith("[game GUI, walls] menus 10.0/20.0", Last(Run("wait 30")));
		// By now the second game-music source is expected below pitch 1, and the menu music should
		// stop only within the next 20 waits.
		Assert.True(scene.gui.GameMusicPlayer2.GetComponent<AudioSource>().pitch < 1);
		Assert.Contains("sound: Menu Music stops", Run("wait 20"));
	}

	[Fact]
	public void Job03_EachLanding_ScoresWithSoundEffectAndColour()
	{
		Launch();
		Run("click PlayNow", "wait 5");
		// The wall colour is read before the first tap so that the change a landing brings can be
		// seen.
		var colour = scene.leftWall.GetComponent<SpriteRenderer>().color;
		// A tap and 30 waits should land the player at the top, y 3.25, with the jumpTop sound,
		// score 1 and one Point object. The next tap brings it back to -2.5 with jumpBottom.
		var up = Run("tap", "wait 30");
		Assert.Contains("sound: Score Sound plays jumpTop", up);
		Assert.Contains("score \"1\"", Last(up));
		Assert.Equal(3.25f, Player.transform.position.y);
		Assert.Single(Tagged("Point"));
		Assert.NotEqual(colour, scene.leftWall.GetComponent<SpriteRenderer>().color);
		var down = Run("tap", "wait 30");
		Assert.Contains("sound: Score Sound plays jumpBottom", down);
		Assert.Contains("score \"2\"", Last(down));
		Assert.Equal(-2.5f, Player.transform.position.y);
		// RuleTests expects 1.24 after one landing and this test expects 1.23 after two, so
		// spawnRateMin starts at 1.25 and loses 0.01 per landing at low scores.
		Assert.Equal(1.23f, Field<float>(scene.gameplay, "spawnRateMin"), 4);
	}

	[Fact]
	public void Job04_AnIdlePlayer_GrowsTo025_ThenExplodes()
	{
		Launch();
		// With no taps the player grows. After 170 waits its height scale should be between 0.2
		// and 0.25, and within 20 more it bursts, the fail sound plays and gameOn is false.
		Run("click PlayNow", "wait 170");
		Assert.InRange(Player.transform.localScale.y, 0.2f, 0.25f);
		var end = Run("wait 20");
		Assert.Contains("sound: Fail Sound plays fail", end);
		Assert.Contains("no player", Last(end));
		Assert.False(Gameplay.gameOn);
	}

	[Fact]
	public void Job05_Enemies_SpawnFromASideAndBurstPastTheirBound()
	{
		Launch();
		PlayStill();
		// Kind, place and scale as the status line shows them.
		var seen = Regex.Match(Last(Run("wait 90")), @"\| enemies (\w+)\((-?[\d.]+),(-?[\d.]+),([\d.]+)\) \|");
		// At score 0 the first spawn should be Enemy01. An x magnitude of 5 to 7.1 puts it beyond
		// the walls at ±2.8125, and y must lie between -1.55 and 2.3.
		Assert.Equal("Enemy01", seen.Groups[1].Value);
		Assert.InRange(Mathf.Abs(float.Parse(seen.Groups[2].Value)), 5, 7.1f);
		Assert.InRange(float.Parse(seen.Groups[3].Value), -1.55f, 2.3f);
		var enemy = Assert.Single(Tagged("EnemyChar"));
		// Within 240 more waits the enemy should pass its bound and burst with the glass sound,
		// and the object it was should be gone.
		Assert.Contains("sound: Glass Sound plays glassBreak", Run("wait 240"));
		Assert.False(enemy);

		Object.Instantiate(scene.gameplay.enemyToSpawn[4], new Vector3(), Quaternion.identity);
		Assert.Matches(@"Enemy05\(-?[\d.]+,-?[\d.]+,0\.11\d\)", Last(Run("wait 60")));
	}

	[Fact]
	public void Job06_AnEnemyTouchingThePlayer_EndsTheRound()
	{
		Launch();
		Run("click PlayNow", "wait 100");
		// A Timer-tagged object is made only to check that the end of the round destroys it. The
		// score is set to 3 so that the saved best score can be checked, and an enemy is then
		// moved onto the player.
		var timer = new GameObject("Timer") { tag = "Timer" };
		Gameplay.playerScore = 3;
		Tagged("EnemyChar")[0].transform.position = Player.transform.position;
		var end = Run("wait 5");
		Assert.Contains("sound: Fail Sound plays fail", end);
		Assert.Contains("sound: Menu Music plays music2_", end);
		// After the touch the status line lists no player, enemies or pickups.
		Assert.Contains("no player | enemies | pickups |", Last(end));
		Assert.False(timer);
		Assert.Contains("Best Score=3", Saved);
		Assert.Contains("Games Played=1", Saved);
		// The end panels should be absent 20 waits after the round ends and shown 10 waits later,
		// and the game music should stop within 60 more.
		Assert.DoesNotContain("replay", Last(Run("wait 20")));
		Assert.StartsWith("[game GUI, walls, replay, back, score, best score]", Last(Run("wait 10")));
		Assert.Contains("sound: Game Music stops", Run("wait 60"));
	}

	[Fact]
	public void Job07_APickupComesEvery15To24Seconds_AndWorksOnTouch()
	{
		Launch();
		PlayStill();
		// Counts single frames until any of the four pickup tags exists. At the fixed 60 frames a
		// second this must fall between 14 and 25 seconds, slightly wider than the 15 to 24 in the
		// name.
		int frames = 0;
		while (new[] { "Power01", "Power02", "Power03", "Power04" }.Sum(t => Tagged(t).Length) == 0)
		{
			Frames(1);
			frames++;
		}
		Assert.InRange(frames, 14 * 60, 25 * 60);
		var pickup = new[] { "Power01", "Power02", "Power03", "Power04" }.SelectMany(Tagged).Single();
		// One frame passes before the pickup is moved onto the player. Three frames later it must
		// be gone and the glass sound printed.
		Frames(1);
		pickup.transform.position = Player.transform.position;
		Frames(3);
		Assert.False(pickup);
		Assert.Contains("sound: Glass Sound plays glassBreak", Output);
	}

	[Fact]
	public void Job08_Replay_StartsANewRoundFromZero()
	{
		Launch();
		// With no taps the player bursts, as in Job04, and the end panel appears. The score is
		// then set to 4 so that replay's reset to 0 can be seen.
		Run("click PlayNow", "wait 200", "wait 70");
		Gameplay.playerScore = 4;
		var replay = Run("click GoButton");
		Assert.Contains("sound: Game Music plays gameMusic", replay);
		Assert.StartsWith("[game GUI, walls]", Last(replay));
		Assert.Equal(0, Gameplay.playerScore);
		Assert.True(Gameplay.gameOn);
		Assert.Equal(-2.5f, Player.transform.position.y);
	}

	[Fact]
	public void Job09_BackFromGame_SlidesTheMenusBack()
	{
		Launch();
		Run("click PlayNow", "wait 200", "wait 70");
		var back = Run("click BackFromGame", "wait 30");
		// Back from the end screen should return the menus to 0.0/10.0 within 30 waits.
		Assert.StartsWith("[main menu] menus 0.0/10.0", Last(back));
	}

	[Fact]
	public void Job10_Options_SlideDownShowingTheBestScore_AndBack()
	{
		Launch();
		// The best score is set directly, so the options panel's best text must show 7 without a
		// round being played.
		SaveManager.bestScore = 7;
		Assert.StartsWith("[options] menus -10.0/0.0", Last(Run("click Options", "wait 30")));
		Assert.Contains("options best \"7\"", Last(Output));
		Assert.StartsWith("[main menu] menus 0.0/10.0", Last(Run("click BackOptions", "wait 30")));
		// Escape on the options panel should act as BackOptions and slide the menus back.
		Assert.StartsWith("[main menu] menus 0.0/10.0", Last(Run("click Options", "wait 30", "escape", "wait 30")));
	}

	[Fact]
	public void Job11_SoundAndMusicToggles_AreSavedAndKept()
	{
		Launch();
		Run("click Options", "wait 30");
		// With sound off, the click itself makes no menuClick, and the sprites line reports both
		// toggles.
		var sound = Run("click AudioEnabler");
		Assert.DoesNotContain("menuClick", sound);
		Assert.Contains("sprites audioOff musicOn", sound);
		Assert.Contains("menuClick", Run("click AudioEnabler"));
		// Sound is switched back off before music, so the file ends with both set to 0.
		Run("click AudioEnabler");
		var music = Run("click MusicEnabler");
		Assert.Contains("sound: Menu Music stops", music);
		Assert.Contains("sprites audioOff musicOff", music);
		Assert.Contains("AudioEnabled=0", Saved);
		Assert.Contains("MusicEnabled=0", Saved);

		// Relaunching with that file plays no menu music and brings the toggles back off. Turning
		// music on again in options starts it.
		Assert.DoesNotContain("Menu Music plays", Launch());
		var menu = Run("click closeOtherLORSADEX");
		Assert.DoesNotContain("menuClick", menu);
		Assert.Contains("sprites audioOff musicOff", menu);
		Assert.Contains("sound: Menu Music plays", Run("click Options", "wait 30", "click MusicEnabler"));
	}

	[Fact]
	public void Job12_Rating_OpensTheStoreAndMarksRated()
	{
		Launch();
		// BackRate sets the flag in memory but the file still holds 0. RateThisApp2 opens the
		// store page and saves 1.
		scene.gui.ButtonPressed("BackRate");
		Assert.Equal(1, SaveManager.ratedAlready);
		Assert.Contains("RatedAlready=0", Saved);
		scene.gui.ButtonPressed("RateThisApp2");
		Assert.Contains("open URL: market://details?id=", Output);
		Assert.Contains("RatedAlready=1", Saved);
		Assert.Contains("open URL: market://details?id=", Run("click RateThisApp"));
	}

	[Fact]
	public void Job13_Sharing_SendsTheScoreAndTheInvitation()
	{
		Launch();
		// The score share must carry the best score set here and go out through an Android
		// chooser. TweetScore2 on the main menu sends the invitation text instead.
		SaveManager.bestScore = 12;
		var score = Run("click Options", "wait 30", "click TweetScore");
		Assert.Contains("EXTRA_TEXT\", \"I scored 12 in ", score);
		Assert.Contains("startActivity(android.content.Intent.createChooser)", score);
		Assert.Contains("EXTRA_TEXT\", \"Check out the addictive game", Run("click BackOptions", "wait 30", "click TweetScore2"));
	}

	[Fact]
	public void Job14_Links_OpenTheirAddresses()
	{
		Launch();
		Assert.Contains("open URL: http://twitter.com/cysanex", Run("click Twitter"));
		Assert.Contains("open URL: http://play.google.com/store/apps/dev?id=", Run("click Website"));
	}

	[Fact]
	public void Job15_PlayGames_SignInThroughTheQuestion_ThenTheViewsOpen()
	{
		Launch();
		// Before sign-in, Leaderboards opens the googlePlus question instead of the view, and Back
		// closes it. GPlusToggle, clicked after Achievements, signs in through a sign-in that
		// answers true here, saves GplusEnabled=1, and from then on both views open directly.
		Assert.StartsWith("[main menu, googlePlus question]", Last(Run("click LeaderBoards")));
		Assert.StartsWith("[main menu]", Last(Run("click Back")));
		Run("click Achievements");
		var signIn = Run("click GPlusToggle");
		Assert.Contains("Play Games: local player signed in", signIn);
		Assert.StartsWith("[main menu]", Last(signIn));
		Assert.Contains("gPlusOn", Last(signIn));
		Assert.Contains("GplusEnabled=1", Saved);
		Assert.Contains("leaderboards view opened", Run("click LeaderBoards"));
		Assert.Contains("achievements view opened", Run("click Achievements"));
		// GPlusToggle in options signs out again and saves 0.
		Assert.Contains("gPlusOff", Last(Run("click Options", "wait 30", "click GPlusToggle")));
		Assert.Contains("GplusEnabled=0", Saved);
	}

	[Fact]
	public void Job16_AdsLocation_FlipsSavesAndIsShownOnRelaunch()
	{
		Launch();
		// The ads location starts at 1 (the default RuleTests expects), flips to 0, is saved,
		// shows on relaunch and flips back to 1.
		var flip = Run("click Options", "wait 30", "click AdsLocation");
		Assert.Contains("menuClick", flip);
		Assert.Contains("adsLocation0", Last(flip));
		Assert.Contains("adsLocation=0", Saved);
		Assert.Contains("adsLocation0", Launch());
		Assert.Contains("adsLocation1", Last(Run("click closeOtherLORSADEX", "click Options", "wait 30", "click AdsLocation")));
	}

	[Fact]
	public void Job17_NoAdsAndRestorePurchase_RefreshTheToggles()
	{
		Launch();
		Run("click Options", "wait 30");
		// The music flag is set directly so that the status line shows whether NoAds and
		// RestorePurchase re-read the toggles.
		SaveManager.musicEnabled = 0;
		Assert.Contains("musicOff", Last(Run("click NoAds")));
		SaveManager.musicEnabled = 1;
		var restore = Run("click RestorePurchase");
		Assert.Contains("musicOn", Last(restore));
		Assert.Contains("menuClick", restore);
	}

	[Fact]
	public void Job18_EscapeOnTheMainMenu_Quits()
	{
		Launch();
		// Escape on the main menu prints quit and sets the host's quit flag.
		Assert.Contains("quit", Run("escape"));
		Assert.True(EngineHost.quit);
	}

	[Fact]
	public void Job19_APressedButtonGrows_AndFiresOnRelease_EvenDraggedOff()
	{
		Launch();
		var options = Tagged("Button").Single(b => b.name == "Options");
		// The screen point of the world origin is used as a place with no button.
		var empty = Camera.main.WorldToScreenPoint(new Vector3());
		EngineHost.SetMouse(Camera.main.WorldToScreenPoint(options.transform.position), true);
		Frames(1);
		// Held down, Options grows to a scale of 1.015.
		Assert.Equal(1.015f, options.transform.localScale.x, 4);
		EngineHost.SetMouse(empty, true);
		Frames(1);
		// Dragged off while held, it returns to scale 1, and the slide to options is already
		// flagged.
		Assert.Equal(1f, options.transform.localScale.x, 4);
		Assert.True(GUIManager.mainToOptions);
		EngineHost.SetMouse(empty, false);
		Frames(5);

		// While the panels slide, a press is ignored.
		var back = Tagged("Button").Single(b => b.name == "BackOptions");
		// A press on BackOptions while the panels slide must leave it at scale 1, which shows the
		// press was ignored.
		EngineHost.SetMouse(Camera.main.WorldToScreenPoint(back.transform.position), true);
		Frames(1);
		Assert.Equal(1f, back.transform.localScale.x);
		EngineHost.SetMouse(empty, false);
		Frames(30);
		// Once the slide has had 30 frames, a touch on BackOptions works again.
		Assert.StartsWith("[main menu]", Last(Run("touch BackOptions", "wait 30")));
	}

	[Fact]
	public void Job20_TitleAndEffects_LogoButtonsExplosionsAndSecondWalls()
	{
		Launch();
		var logo = scene.logo.transform;
		var logoColour = scene.logo.logos[0].GetComponent<SpriteRenderer>();
		var button = scene.titleColors.buttons[0].GetComponent<SpriteRenderer>();
		var seen = new System.Collections.Generic.List<Vector3>();
		var recoloured = new System.Collections.Generic.List<int>();
		var titleChanges = 0;
		// Tracks the frame an explosion first appears and the frame it is destroyed.
		GameObject explosion = null;
		int appeared = 0, gone = 0;
		for (int frame = 1; frame <= 520; frame++)
		{
			var colour = logoColour.color;
			var title = TitleScreenButtonColors.currentColor;
			var before = button.color;
			var number = WallColors.currentColorNumber;
			Frames(1);
			seen.Add(logo.localPosition);
			// Records the frames in which the logo's colour changed.
			if (logoColour.color != colour)
				recoloured.Add(frame);
			if (TitleScreenButtonColors.currentColor != title)
				titleChanges++;
			// Each frame a button's colour moves 3% of the way toward the title colour read before
			// that frame. For example, from red 0 toward red 1 it becomes 0.03.
			Assert.Equal(Color.Lerp(before, title, 0.03f), button.color);
			// The still walls must take walls2's colour at the wall-colour number read before the
			// frame.
			Assert.Equal(scene.walls2.colors[number], scene.stationaryLeft.GetComponent<SpriteRenderer>().color);
			if (explosion == null && Tagged("Explosion").Length > 0)
			{
				explosion = Tagged("Explosion")[0];
				appeared = frame;
			}
			if (explosion != null && gone == 0 && !explosion)
				gone = frame;
		}
		// Right, up, left, down: each side's first step comes in the frame that ends the last.
		Assert.All(seen, p => Assert.True(Mathf.Abs(Mathf.Abs(p.x) - 1) < 0.021f || Mathf.Abs(p.y - 3) > 0.479f));
		// These are the first frames at which the logo reaches x = 1, then y = 3.5, then x = -1
		// after that, then y = 2.5 after that: a square around (0, 3) whose sides are 2 wide and 1
		// high.
		int right = seen.FindIndex(p => p.x == 1), up = seen.FindIndex(p => p.y == 3.5f);
		int left = seen.FindIndex(up, p => p.x == -1), down = seen.FindIndex(left, p => p.y == 2.5f);
		Assert.True(0 < right && right < up && up < left && left < down, $"{right} {up} {left} {down}");
		// In 520 frames there should be 14 to 17 logo recolours, each 30 to 32 frames apart, which
		// is about every half second.
		Assert.InRange(recoloured.Count, 14, 17);
		Assert.All(recoloured.Zip(recoloured.Skip(1), (a, b) => b - a), gap => Assert.InRange(gap, 30, 32));
		Assert.InRange(titleChanges, 3, 4);
		// An explosion should last 120 to 122 frames, about two seconds at 60 a second.
		Assert.InRange(gone - appeared, 120, 122);
	}
}
