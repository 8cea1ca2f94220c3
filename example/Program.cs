// The Unity player's part, second half: runs the scene in frames of 1/30 s and reads a player's
// commands from standard input, one a line (see README.md). It prints what the stand-ins show
// and, on look, what is on screen.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	static readonly string[] screens = { "splash", "main menu", "credits", "stage select", "shop items", "shop coins", "play", "pause", "game over", "missions" };
	static string music = "";

	public static int Main(string[] args)
	{
		Scene.Build(Path.Combine(Directory.GetCurrentDirectory(), "player.prefs"), Environment.TickCount);
		if (Array.IndexOf(args, "--log") >= 0) Host.log = Console.Error;
		Console.WriteLine("Started. Commands: tap NAME | hold NAME SECONDS | key NAME | answer BUTTON | tilt DEGREES | connect [NAME] | press BUTTON [SECONDS] | stick X [SECONDS] | wait SECONDS | look | quit");
		string line;
		while (!Host.quitRequested && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0].ToLowerInvariant())
			{
				case "tap": Touch(arg, 0); break;
				case "hold": Hold(arg); break;
				case "key": Host.SetInput(new UnityEngine.Touch[0], new[] { arg.ToLowerInvariant() }); Run(1); break;
				case "answer": Prime31.EtceteraAndroid.AnswerAlert(arg); Run(1); break;
				case "tilt": Tilt(Seconds(arg) * Math.PI / 180); break;
				case "connect": Host.SetDevice(Input.acceleration, new[] { arg == "" ? "Gamepad" : arg }); break;
				case "press": Pad(arg, null); break;
				case "stick": Pad(null, arg); break;
				case "wait": Run(Seconds(arg)); break;
				case "look": Look(); break;
				case "quit": Host.quitRequested = true; break;
				default: Console.WriteLine("Unknown command: " + words[0]); break;
			}
		}
		Host.Quit();
		Console.WriteLine("Ended.");
		return 0;
	}

	static float Seconds(string text)
	{
		float s;
		return float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s) ? s : 1;
	}

	// A touch lands on the button's screen point for one frame (Began), is held for the given
	// time (Stationary), then lifts; the game then runs on for a second.
	static void Touch(string name, float held)
	{
		GameObject button = Find(name);
		if (button == null)
		{
			Console.WriteLine("No button on screen named " + name);
			return;
		}
		Vector2 point = Host.ScreenPoint(button);
		Host.SetInput(new[] { new UnityEngine.Touch { phase = TouchPhase.Began, position = point } }, new string[0]);
		Frame();
		for (int i = 0; i < (int)(held / Host.FrameTime); i++)
		{
			Host.SetInput(new[] { new UnityEngine.Touch { phase = TouchPhase.Stationary, position = point } }, new string[0]);
			Frame();
		}
		Run(1);
	}

	static void Hold(string arg)
	{
		int space = arg.LastIndexOf(' ');
		if (space < 0) Touch(arg, 1);
		else Touch(arg.Substring(0, space), Seconds(arg.Substring(space + 1)));
	}

	// The phone turned from level by the angle, to the right (negative: left): gravity moves from
	// its z axis to its x axis. It stays so until the next tilt.
	static void Tilt(double angle)
	{
		Host.SetDevice(new Vector3((float)Math.Sin(angle), 0, -(float)Math.Cos(angle)), Input.GetJoystickNames());
	}

	// A gamepad button goes down for a frame and is held for the given time, or the stick is
	// pushed to X (-1 left to 1 right) for the given time (a frame unless told); then it is let
	// go and the game runs on for a second.
	static void Pad(string button, string stick)
	{
		string[] words = (button ?? stick).Split(' ');
		string[] held = button == null ? new string[0] : new[] { words[0] };
		Dictionary<string, float> axes = new Dictionary<string, float> { { "Horizontal", stick == null ? 0 : Seconds(words[0]) } };
		for (int i = 0; i <= (int)((words.Length > 1 ? Seconds(words[1]) : 0) / Host.FrameTime); i++)
		{
			Host.SetInput(new UnityEngine.Touch[0], new string[0], i == 0 ? held : new string[0], held, axes);
			Frame();
		}
		Run(1);
	}

	static void Run(float seconds)
	{
		for (int i = 0; i < (int)Math.Round(seconds / Host.FrameTime) && !Host.quitRequested; i++) Frame();
	}

	static void Frame()
	{
		Host.Step();
		Host.SetInput(new UnityEngine.Touch[0], new string[0]);
		AudioSource source = Scene.audio.ASMusic;
		string now = source.isPlaying && !source.mute ? source.clip.name : "";
		if (now != music) Console.WriteLine(now == "" ? "[music] stops" : "[music] plays " + now);
		music = now;
	}

	// A button is named as in the scene (buttonStartRenderer) or shortly (Start).
	public static string ShortName(GameObject g)
	{
		string n = g.name;
		if (n.StartsWith("button")) n = n.Substring(6);
		foreach (string end in new[] { "Renderer", "Collider" })
			if (n.EndsWith(end)) n = n.Substring(0, n.Length - end.Length);
		return n;
	}

	public static GameObject Find(string name)
	{
		foreach (GameObject g in Host.Buttons(Scene.loop.transform))
			if (string.Equals(g.name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(ShortName(g), name, StringComparison.OrdinalIgnoreCase)) return g;
		return null;
	}

	static void Look()
	{
		Console.WriteLine("screen: " + screens[LoopHandler.loopMainState]);
		List<string> names = new List<string>();
		foreach (GameObject g in Host.Buttons(Scene.loop.transform)) names.Add(ShortName(g));
		Console.WriteLine("buttons: " + string.Join(", ", names));
		foreach (TextMesh t in Host.Texts(Scene.loop.transform)) Console.WriteLine("text " + t.name + ": " + t.text);
		// Where the hero runs, as the camera shows it (the left lane is +x).
		if (LoopHandler.loopMainState == LoopHandler.PLAY_STATE && StageHandler.playerObjectTransform != null)
			Console.WriteLine("hero: " + Math.Abs(StageHandler.playerObjectTransform.position.x).ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + (StageHandler.playerObjectTransform.position.x > 0 ? " left" : " right") + " of the middle");
		if (Prime31.EtceteraAndroid.openAlertTitle != null)
			Console.WriteLine("alert: " + Prime31.EtceteraAndroid.openAlertTitle + " [" + string.Join("] [", Prime31.EtceteraAndroid.openAlertButtons) + "]");
	}
}
