// Stand-in for the Unity player's side of the engine (not Unity's API): the host steps frames,
// feeds input, and reads what the stand-ins show. The example and the tests drive the game
// through it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// Where the stand-ins print what a player would see or hear (alerts, ads, billing,
		/// sign-in, store, music).
		public static System.IO.TextWriter output = Console.Out;

		static List<Action> posted = new List<Action>();

		/// Prints one line of what the stand-ins show.
		public static void Print(string line)
		{
			output.WriteLine(line);
		}

		/// Runs the action at the start of the next frame, as a plug-in's callback arrives.
		public static void Post(Action action)
		{
			posted.Add(action);
		}

		/// Runs what was posted before this frame; what these post runs on the frame after.
		internal static void RunPosted()
		{
			List<Action> now = posted;
			posted = new List<Action>();
			foreach (Action action in now) action();
		}
	}
}
