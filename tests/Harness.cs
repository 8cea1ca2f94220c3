// Starts the game as the example does, in a fresh scene with its own PlayerPrefs file, and plays
// it with touches on the buttons' screen points, as a player would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests share one process one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	// The statics as the program starts, put back before each test: a new start of the app.
	static readonly Dictionary<FieldInfo, object> startStatics = new Dictionary<FieldInfo, object>();

	static Game()
	{
		foreach (Type t in typeof(LoopHandler).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) startStatics[f] = Copy(f.GetValue(null));
	}

	static object Copy(object value) { return value is Array ? ((Array)value).Clone() : value; }

	public readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid() + ".prefs");
	readonly StringWriter shown = new StringWriter();

	/// A first start, or a start on the progress saved in prefs ("key=value" lines).
	public Game(params string[] prefs)
	{
		foreach (KeyValuePair<FieldInfo, object> kv in startStatics) kv.Key.SetValue(null, Copy(kv.Value));
		if (prefs.Length > 0) File.WriteAllLines(prefsFile, prefs);
		Host.output = shown;
		Scene.Build(prefsFile, 1);
	}

	/// A second start of the app on the PlayerPrefs the first one saved when it quit.
	public Game Restart()
	{
		NoErrors();
		Host.Quit();
		return new Game(File.ReadAllLines(prefsFile));
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
		NoErrors();
	}

	// The engine keeps what the game's messages and coroutines threw: a test whose game threw fails.
	static void NoErrors()
	{
		Assert.True(Host.errors.Count == 0, string.Join("\n", Host.errors));
	}

	/// What the stand-ins printed so far.
	public string Shown { get { return shown.ToString(); } }

	public int Screen { get { return LoopHandler.loopMainState; } }

	public void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Host.Step();
			Host.SetInput(new UnityEngine.Touch[0], new string[0]);
		}
	}

	public void Run(float seconds) { Frames((int)Math.Round(seconds / Host.FrameTime)); }

	/// Runs until the screen is reached and has settled into its update step.
	public void RunTo(int screen, float maxSeconds = 20)
	{
		for (int i = 0; i < maxSeconds / Host.FrameTime && !(Screen == screen && LoopHandler.loopSubState == LoopHandler.UPDATE_STATE); i++) Frames(1);
		Assert.Equal(screen, Screen);
		Assert.Equal(LoopHandler.UPDATE_STATE, LoopHandler.loopSubState);
		// The screen's fade-in ends before its buttons answer.
		Run(1.5f);
	}

	public bool Shows(string button) { return Program.Find(button) != null; }

	/// A touch that begins on the button, held for the given time, then lifted.
	public void Tap(string button, float held = 0)
	{
		GameObject g = Program.Find(button);
		Assert.True(g != null, button + " is not on screen");
		Vector2 point = Host.ScreenPoint(g);
		Host.SetInput(new[] { new UnityEngine.Touch { phase = TouchPhase.Began, position = point } }, new string[0]);
		Frames(1);
		for (int i = 0; i < held / Host.FrameTime; i++)
		{
			Host.SetInput(new[] { new UnityEngine.Touch { phase = TouchPhase.Stationary, position = point } }, new string[0]);
			Frames(1);
		}
	}

	public void Key(string name)
	{
		Host.SetInput(new UnityEngine.Touch[0], new[] { name });
		Frames(1);
	}

	public void Answer(string button)
	{
		Prime31.EtceteraAndroid.AnswerAlert(button);
		Frames(2);
	}

	public string Alert { get { return Prime31.EtceteraAndroid.openAlertTitle; } }

	public void ToMainMenu() { RunTo(LoopHandler.MAIN_STATE); }

	public void ToStageSelect()
	{
		ToMainMenu();
		Tap("Start");
		RunTo(LoopHandler.STAGE_STATE);
	}

	/// From the start to a run, beginner with touch controls unless told.
	public void StartRun(string run = "RunBeginner", string controls = "Touch")
	{
		ToStageSelect();
		Tap(run);
		Answer(controls);
		RunTo(LoopHandler.PLAY_STATE);
	}
}
