// Stand-in for Unity's platform services: input (set by the host for each frame), screen, time,
// application, PlayerPrefs (kept in a file), SystemInfo and Resources (blank placeholder files).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { Escape }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum RuntimePlatform { IPhonePlayer, Android, WSAPlayerX86, WSAPlayerX64, WSAPlayerARM }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
	}

	public static class Input
	{
		// What the host gives for the current frame; the acceleration and the joystick names stay
		// until it changes them.
		internal static Touch[] frameTouches = new Touch[0];
		internal static HashSet<string> keysDown = new HashSet<string>(), keysHeld = new HashSet<string>();
		internal static HashSet<string> buttonsDown = new HashSet<string>(), buttonsHeld = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string[] joystickNames = new string[0];

		public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
		public static bool touchSupported { get { return true; } }
		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(string name) { return keysHeld.Contains(name) || keysDown.Contains(name); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key.ToString().ToLowerInvariant()); }
		public static bool GetButton(string name) { return buttonsHeld.Contains(name) || buttonsDown.Contains(name); }
		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		/// <summary>
		/// Mouse buttons always read false in this stub, unlike Unity, which reports the mouse's
		/// real state.
		/// </summary>
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }

		/// <summary>
		/// An axis the host never set gives 0 here, where Unity throws for an axis not set up in
		/// its input manager.
		/// </summary>
		public static float GetAxis(string name)
		{
			float v;
			return axes.TryGetValue(name, out v) ? v : 0;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280x720 and 320 dpi in this stub, where Unity reports the
		/// device's display.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 320; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		internal static int frameCount;
	}

	public static class Application
	{
		/// <summary>
		/// This stub always reports an Android player outside the editor on a local network,
		/// whatever it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; }

		// Ends the host's loop after this frame.
		public static void Quit() { Host.quitRequested = true; }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.OSVersion.Platform + " " + (Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit"); } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static bool supportsImageEffects { get { return true; } }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string path;

		// The host names the file; what it holds is read back, so progress survives a restart.
		internal static void Open(string file)
		{
			path = file;
			values.Clear();
			if (file == null || !File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				int eq = line.LastIndexOf('=');
				int v;
				if (eq > 0 && int.TryParse(line.Substring(eq + 1), out v)) values[line.Substring(0, eq)] = v;
			}
		}

		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			lines.Sort(StringComparer.Ordinal);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// The folder of blank placeholder files; the game's build copies it beside the program.
		internal static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		// A silent .wav is an AudioClip and a 1x1 .png a Texture2D; a path with no file gives null.
		public static Object Load(string path)
		{
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(root, path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".wav")) asset = new AudioClip { name = name };
			else if (File.Exists(file + ".png")) asset = new Texture2D { name = name };
			else return null;
			loaded[path] = asset;
			return asset;
		}

		/// <summary>
		/// Nothing is unloaded in this stub, unlike Unity, which frees assets no longer referenced.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Clear() { loaded.Clear(); }
	}
}
