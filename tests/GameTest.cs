using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test launches the example's scene as the start does, with a prefs file of its own, and
// types its commands; what the game prints is read back.
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	protected Scene scene;

	// The game's statics as a new process has them, read before any test runs the game.
	static readonly (FieldInfo, object)[] initialStatics = typeof(GUIManager).Assembly.GetTypes()
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		.Where(f => !f.IsLiteral && !f.IsInitOnly).Select(f => (f, f.GetValue(null))).ToArray();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
		// The engine prints a script's exception and goes on, as Unity does: none is expected.
		Assert.DoesNotContain("error in ", Output);
	}

	// A new launch: the game's statics as a new process has them, an empty scene, prefs read afresh.
	protected string Launch(Action<Scene> beforeFirstFrame = null, int seed = 1)
	{
		FreshStatics();
		UnityEngine.Random.InitState(seed);
		var from = output.GetStringBuilder().Length;
		scene = new Scene();
		beforeFirstFrame?.Invoke(scene);
		scene.Launch();
		return output.ToString()[from..];
	}

	protected static void FreshStatics()
	{
		foreach (var (field, value) in initialStatics)
			field.SetValue(null, value);
		EngineHost.Reset();
	}

	// Runs the commands; returns what they printed.
	protected string Run(params string[] commands)
	{
		var from = output.GetStringBuilder().Length;
		foreach (var c in commands)
			scene.Run(c);
		return output.ToString()[from..];
	}

	protected string Saved => File.ReadAllText(prefs);

	protected string Output => output.ToString();

	protected static GameObject Player => GameObject.FindGameObjectWithTag("PlayerChar");

	protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

	protected static T Field<T>(object o, string name) =>
		(T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

	// Starts a round with the player kept still and its size fixed, so nothing but the test ends it.
	protected void PlayStill()
	{
		scene.gameplay.playerSpeed = 0;
		Run("click PlayNow", "wait 30");
	}

	protected static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			EngineHost.Frame();
	}

	// The last status line printed.
	protected static string Last(string printed) => printed.TrimEnd().Split('\n').Last();
}
