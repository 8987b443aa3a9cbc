/*
 * Checks the rules the player-facing jobs rest on: saved settings, scaling by aspect, enemy tiers,
 * the spawn window, best score, escape during a round, each pickup's effect, Enemy06's pause,
 * multi-touch and the background effects. Most tests launch, start a round with PlayStill, step
 * single frames and read private fields through Field. Take is the shared way to collect a pickup:
 * it spawns one at the origin, lets a frame pass, moves it onto the player and requires it gone
 * two frames later.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on.
public class RuleTests : GameTest
{
	// A pickup of the kind pointToSpawn[index] comes in and is moved onto the player.
	GameObject Take(int index)
	{
		// The origin lies 2.5 from the player's resting place at (0, -2.5), so the pickup is taken
		// only once it is moved.
		var pickup = Object.Instantiate(scene.gameplay.pointToSpawn[index], new Vector3(), Quaternion.identity);
		Frames(1);
		pickup.transform.position = Player.transform.position;
		Frames(2);
		Assert.False(pickup);
		return pickup;
	}

	[Fact]
	public void Settings_SavedComeBackAfresh_AndNoFileWritesTheDefaults()
	{
		// There is no Launch here. LoadData on a prefs path that does not exist yet must write the
		// defaults. After a save, reset and reload, changed values come back and untouched ones
		// keep their defaults.
		FreshStatics();
		SaveManager.LoadData();
		Assert.Contains("FirstTime=1", Saved);
		Assert.Contains("AudioEnabled=1", Saved);
		Assert.Contains("adsLocation=1", Saved);
		SaveManager.bestScore = 9;
		SaveManager.musicEnabled = 0;
		SaveManager.SaveData();
		FreshStatics();
		SaveManager.LoadData();
		Assert.Equal(9, SaveManager.bestScore);
		Assert.Equal(0, SaveManager.musicEnabled);
		Assert.Equal(1, SaveManager.audioEnabled);
	}

	[Fact]
	public void Launch_ScalesByTheAspectsFactor_Or15WhenNoneFits()
	{
		// A width of 960 fits no known aspect, so the game logs this and scales by 1.5. A width of
		// 720 fits one with a factor of 1.33.
		Assert.Contains("log: Aspect Ratio not found", Launch(s => Camera.main.pixelWidth = 960));
		Assert.Equal(1.5f, scene.background.transform.localScale.x);
		Launch(s => Camera.main.pixelWidth = 720);
		Assert.Equal(1.33f, scene.background.transform.localScale.x);
	}

	[Fact]
	public void Enemies_EachEightPointsAddTheNextKind()
	{
		Launch();
		PlayStill();
		var seen = new HashSet<GameObject>(Tagged("EnemyChar"));
		for (int tier = 0; tier <= 5; tier++)
		{
			// The scores are 0, 15, 16, 31, 32 and 47, so both the low and the high end of the
			// eight-point bands are tried. Only enemies not seen before count.
			Gameplay.playerScore = tier * 8 + 7 * (tier % 2);
			var kinds = new HashSet<string>();
			for (int frame = 0; frame < 1500; frame++)
			{
				Frames(1);
				foreach (var e in Tagged("EnemyChar").Where(seen.Add))
					kinds.Add(e.name);
			}
			Assert.Contains($"Enemy0{tier + 1}", kinds);
			// The name's last digit, for example '3' - '0' = 3, must not exceed the tier plus one.
			Assert.All(kinds, k => Assert.InRange(k[^1] - '0', 1, tier + 1));
		}
	}

	[Fact]
	public void SpawnWindow_ShrinksBy0010PerLanding_Then0005From50()
	{
		Launch();
		Run("click PlayNow", "wait 5", "tap", "wait 30");
		// After one landing the window is 1.24 to 1.74. At score 60 the next landing takes only
		// 0.005 off both ends, and the width stays 0.5.
		Assert.Equal(1.24f, Field<float>(scene.gameplay, "spawnRateMin"), 4);
		Assert.Equal(1.74f, Field<float>(scene.gameplay, "spawnRateMax"), 4);
		Gameplay.playerScore = 60;
		Run("tap", "wait 30");
		Assert.Equal(1.235f, Field<float>(scene.gameplay, "spawnRateMin"), 4);
		Assert.Equal(1.735f, Field<float>(scene.gameplay, "spawnRateMax"), 4);
	}

	[Fact]
	public void BestScore_IsReplacedOnlyWhenBeaten()
	{
		Launch();
		Run("click PlayNow", "wait 100");
		// Score 5 is set before the idle player bursts, so 5 becomes the best. A second round
		// ending at 3 keeps 5 and counts two games.
		Gameplay.playerScore = 5;
		Run("wait 100", "wait 70");
		Assert.Contains("Best Score=5", Saved);
		Run("click GoButton", "wait 100");
		Gameplay.playerScore = 3;
		var end = Run("wait 100");
		Assert.Contains("best \"5\"", Last(end));
		Assert.Contains("Best Score=5", Saved);
		Assert.Contains("Games Played=2", Saved);
	}

	[Fact]
	public void Escape_OnTheGameGUI_IsIgnoredWhileTheRoundIsOn()
	{
		Launch();
		// Escape in a running round must change neither the panels nor gameOn.
		Assert.StartsWith("[game GUI, walls]", Last(Run("click PlayNow", "wait 30", "escape", "wait 30")));
		Assert.True(Gameplay.gameOn);
		// Once the player has burst and the end panel is up, escape slides back to the main menu.
		Run("wait 150", "wait 70");
		Assert.StartsWith("[main menu] menus 0.0/10.0", Last(Run("escape", "wait 30")));
	}

	[Fact]
	public void TimeStop_HaltsEnemiesAndTheSpawnClockFor3Seconds()
	{
		Launch();
		PlayStill();
		Run("wait 70");
		var enemy = Tagged("EnemyChar")[0];
		var music = scene.gameplay.GameMusicPlayer.GetComponent<AudioSource>();
		// Take(0) stops time. Take's 3 frames plus 170 make 173, under the 180 frames of three
		// seconds at 60 a second. During that time the enemy stays put, the spawn timer does not
		// rise and the music is slowed.
		Take(0);
		Assert.Contains("sound: Tick Tock Sound plays tickTock", Output);
		Assert.Single(Tagged("Timer"));
		var x = enemy.transform.position.x;
		var clock = Field<float>(scene.gameplay, "spawnTimer");
		Frames(170);
		Assert.Equal(x, enemy.transform.position.x);
		Assert.True(Field<float>(scene.gameplay, "spawnTimer") <= clock);
		Assert.True(music.pitch < 0.7f);
		Assert.True(Gameplay.stopTime);
		var end = Run("wait 10");
		Assert.False(Gameplay.stopTime);
		Assert.Contains("sound: Tick Tock Sound stops", end);
		Frames(5);
		// After the stop ends the enemy moves again within 5 frames, and the music is back to
		// pitch 1 within 60 more.
		Assert.NotEqual(x, enemy.transform.position.x);
		Frames(60);
		Assert.Equal(1f, music.pitch);
	}

	[Fact]
	public void Shield_BurstsTouchingEnemiesFor5Seconds()
	{
		Launch();
		PlayStill();
		Run("wait 100");
		var music = scene.gameplay.GameMusicPlayer.GetComponent<AudioSource>();
		var wall = scene.stationaryLeft.GetComponent<SpriteRenderer>();
		// Take(3) gives the shield. 3 + 30 + 3 + 260 = 296 frames, under the 300 of five seconds,
		// so power04 is still on; 10 frames more pass 300 and it must be off.
		Take(3);
		Assert.Contains("sound: Atomic Sound plays atomic", Output);
		var colour = wall.color;
		Frames(30);
		Assert.NotEqual(colour, wall.color);
		Assert.True(music.pitch > 1.1f);
		Assert.True(Player.GetComponent<PlayerScript>().atomic.activeSelf);
		var enemy = Tagged("EnemyChar")[0];
		// An enemy moved onto the shielded player must burst while the player survives.
		enemy.transform.position = Player.transform.position;
		Frames(3);
		Assert.False(enemy);
		Assert.True(Player);
		Frames(260);
		Assert.True(PlayerScript.power04);
		Frames(10);
		Assert.False(PlayerScript.power04);
		Frames(60);
		Assert.Equal(1f, music.pitch);
	}

	[Fact]
	public void Pickups_Power02BurstsEveryEnemy_Power03AddsFive()
	{
		Launch();
		PlayStill();
		Run("wait 200");
		// Power02 must destroy every enemy and print one fail sound for each of them. Power03 then
		// adds five to a score that is still 0, since a still player makes no landings.
		var enemies = Tagged("EnemyChar").Length;
		Assert.True(enemies > 1);
		var before = Output.Length;
		Take(1);
		Assert.Empty(Tagged("EnemyChar"));
		Assert.Equal(enemies, Output[before..].Split("Fail Sound plays fail").Length - 1);
		Take(2);
		Assert.Equal(5, Gameplay.playerScore);
	}

	[Fact]
	public void Enemy06_StopsAndSpinsAtTheCentreForHalfASecond()
	{
		Launch();
		PlayStill();
		// Enemy06 is placed at the origin and watched for up to 300 frames until it starts to
		// turn. At that point it should be within 0.03 of the centre, stay put for 25 frames and
		// move within the next 15, with its angle between 100 and 108 degrees.
		var enemy = Object.Instantiate(scene.gameplay.enemyToSpawn[5], new Vector3(), Quaternion.identity);
		for (int frame = 0; frame < 300 && enemy.transform.eulerAngles.z == 0; frame++)
			Frames(1);
		var x = enemy.transform.position.x;
		Assert.InRange(x, -0.03f, 0.03f);
		Frames(25);
		Assert.Equal(x, enemy.transform.position.x);
		Frames(15);
		Assert.NotEqual(x, enemy.transform.position.x);
		Assert.InRange(enemy.transform.eulerAngles.z, 100, 108);
	}

	[Fact]
	public void Touch_ASecondFingerPressesAButton_WhileAnotherRests()
	{
		Launch();
		scene.input.useTouch = true;
		// One finger rests stationary at the origin while a second begins and ends on Options. The
		// button must still fire.
		var rest = new Touch { phase = TouchPhase.Stationary, position = Camera.main.WorldToScreenPoint(new Vector3()) };
		var options = Camera.main.WorldToScreenPoint(Tagged("Button").Single(b => b.name == "Options").transform.position);
		EngineHost.SetTouches(rest, new Touch { phase = TouchPhase.Began, position = options });
		Frames(1);
		EngineHost.SetTouches(rest, new Touch { phase = TouchPhase.Ended, position = options });
		Frames(1);
		Assert.True(GUIManager.mainToOptions);
	}

	[Fact]
	public void BackgroundExplosions_FallAcrossTheWholeWidth()
	{
		Launch();
		var xs = new Dictionary<GameObject, float>();
		// Records the x at which each explosion is first seen during 6000 frames, 100 seconds at
		// 60 a second. All must lie within ±2, some must fall beyond ±1, and some must be not
		// whole.
		for (int frame = 0; frame < 6000; frame++)
		{
			Frames(1);
			foreach (var e in Tagged("Explosion"))
				xs.TryAdd(e, e.transform.position.x);
		}
		Assert.All(xs.Values, x => Assert.InRange(x, -2, 2));
		Assert.True(xs.Values.Min() < -1 && xs.Values.Max() > 1);
		Assert.Contains(xs.Values, x => x != (int)x);
	}

	[Fact]
	public void Effects_FadesPulseRotationAndLayer()
	{
		Launch();
		Assert.Equal("Background", scene.background.GetComponent<Renderer>().sortingLayerName);
		Assert.Equal(-10, scene.background.GetComponent<Renderer>().sortingOrder);
		var border = scene.border.GetComponent<Renderer>().material;
		var alphas = new List<float>();
		// The border's alpha, sampled over 400 frames, must dip to about 0.5 and be above 0.6 at
		// the end.
		for (int frame = 0; frame < 400; frame++)
		{
			Frames(1);
			alphas.Add(border.color.a);
		}
		Assert.InRange(alphas.Min(), 0.49f, 0.51f);
		Assert.True(alphas.Last() > 0.6f);

		var hint = scene.hint.GetComponent<Renderer>().material;
		// The hint is fully transparent 50 waits into the round and has faded in to 0.3 to 1 by 90
		// waits.
		Run("click PlayNow", "wait 50");
		Assert.Equal(0, hint.color.a);
		Run("wait 40");
		Assert.InRange(hint.color.a, 0.3f, 1);

		var pickup = Object.Instantiate(scene.gameplay.pointToSpawn[0], new Vector3(), Quaternion.identity);
		var timer = Object.Instantiate(pickup.GetComponent<Power01Script>().timerParticle, new Vector3(), Quaternion.identity);
		var point = Object.Instantiate(scene.gameplay.playerPoint, new Vector3(), Quaternion.identity);
		// Over 60 frames the pickup's scale must pulse above 0.13 and be falling at the end. The
		// timer particle must sit at 300 degrees, and the score point must fade, then be destroyed
		// within 30 more frames.
		var scales = new List<float>();
		for (int frame = 0; frame < 60; frame++)
		{
			Frames(1);
			scales.Add(pickup.transform.localScale.y);
		}
		Assert.True(scales.Max() > 0.13f && scales.Last() < scales.Max());
		Assert.Equal(300, timer.transform.eulerAngles.z, 1);
		Assert.True(point && point.GetComponent<Renderer>().material.color.a < 1);
		Frames(30);
		Assert.False(point);
	}
}
