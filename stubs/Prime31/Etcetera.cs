// Stand-in for the Prime31 Etcetera Android plug-in (native alerts and the review prompt).
// Nothing is drawn here: an alert is printed and stays open until the host answers it with one
// of its buttons; the answer reaches the game on a later frame, as Android's callback would.
using System;
using UnityEngine;

namespace Prime31
{
	public static class EtceteraAndroid
	{
		/// The open alert's title and buttons (null when none is open), for the host and tests.
		public static string openAlertTitle { get; private set; }
		public static string[] openAlertButtons { get; private set; }

		// The review prompt's counters, kept in the player's prefs: they outlast a start of the app.
		const string launchesKey = "etcetera.launches", firstLaunchKey = "etcetera.firstLaunchMinute", lastPromptKey = "etcetera.lastPromptMinute";
		// Whether this start of the app has been counted as a launch.
		static bool launchCounted;

		public static void showAlert(string title, string message, string positiveButton)
		{
			Open(title, message, new string[] { positiveButton });
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			Open(title, message, new string[] { positiveButton, negativeButton });
		}

		// A new alert takes the place of an open one: only one answer can come back at a time.
		static void Open(string title, string message, string[] buttons)
		{
			openAlertTitle = title;
			openAlertButtons = buttons;
			string line = "[alert] " + title + ": " + message;
			foreach (string button in buttons) line += " [" + button + "]";
			Host.Print(line);
		}

		/// The player presses a button of the open alert: the alert closes and, on the next frame,
		/// alertButtonClickedEvent gets the button's text. A button the open alert lacks (or no
		/// alert at all) is printed and changes nothing.
		public static void AnswerAlert(string button)
		{
			if (openAlertButtons == null)
			{
				Host.Print("[alert] no alert is open");
				return;
			}
			if (Array.IndexOf(openAlertButtons, button) < 0)
			{
				Host.Print("[alert] " + openAlertTitle + " has no button [" + button + "]");
				return;
			}
			openAlertTitle = null;
			openAlertButtons = null;
			EtceteraAndroidManager.PostButtonClicked(button);
		}

		// The game asks on every arrival at the main menu; the plug-in decides whether to prompt.
		// A launch is a start of the app (its first call here), not each call. The prompt shows
		// from the launchesUntilPrompt-th launch on, once hoursUntilFirstPrompt have passed since
		// the first, at most once per hoursBetweenPrompts; times are the wall clock's minutes. The
		// last flag changes nothing. The prompt is not an alert: its buttons never reach
		// alertButtonClickedEvent.
		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool option)
		{
			int now = (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalMinutes;
			if (!launchCounted)
			{
				launchCounted = true;
				PlayerPrefs.SetInt(launchesKey, PlayerPrefs.GetInt(launchesKey, 0) + 1);
				if (PlayerPrefs.GetInt(launchesKey, 0) == 1) PlayerPrefs.SetInt(firstLaunchKey, now);
			}
			if (PlayerPrefs.GetInt(launchesKey, 0) < launchesUntilPrompt || now - PlayerPrefs.GetInt(firstLaunchKey, now) < hoursUntilFirstPrompt * 60 || now - PlayerPrefs.GetInt(lastPromptKey, 0) < hoursBetweenPrompts * 60) return;
			PlayerPrefs.SetInt(lastPromptKey, now);
			Host.Print("[review] " + title + ": " + message);
		}

		// The count starts again, and this start of the app is its first launch.
		public static void resetAskForReview()
		{
			PlayerPrefs.SetInt(launchesKey, 0);
			PlayerPrefs.SetInt(lastPromptKey, 0);
			launchCounted = false;
		}

		/// Closes any alert and forgets the event's subscribers, for a fresh start of the app in the
		/// same process: its first call to askForReview is a new launch.
		public static void Reset()
		{
			openAlertTitle = null;
			openAlertButtons = null;
			launchCounted = false;
			EtceteraAndroidManager.Clear();
		}
	}

	public static class EtceteraAndroidManager
	{
		/// The text of the button the player pressed.
		public static event Action<string> alertButtonClickedEvent;

		// Only this class may raise or clear its event, so the plug-in goes through these.
		internal static void PostButtonClicked(string button)
		{
			Host.Post(() =>
			{
				if (alertButtonClickedEvent != null) alertButtonClickedEvent(button);
			});
		}

		internal static void Clear()
		{
			alertButtonClickedEvent = null;
		}
	}
}
