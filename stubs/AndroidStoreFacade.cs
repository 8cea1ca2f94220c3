// Stand-in for the game's Android store helper, which opens the Play Store app at a link. Here it
// prints the link it would open and keeps it for tests.
using UnityEngine;

public static class AndroidStoreFacade
{
	/// The last link asked for (null until one is opened, or after Reset).
	public static string lastUrl { get; private set; }

	public static void OpenAndroidStore(string url)
	{
		lastUrl = url;
		Host.Print("[store] open " + url);
	}

	/// Forgets the last link, for a fresh session in the same process.
	public static void Reset()
	{
		lastUrl = null;
	}
}
