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

		/// Whether the review prompt has been shown since the last resetAskForReview (or Reset).
		public static bool reviewAsked { get; private set; }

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
		// Here it prompts once, until resetAskForReview; the counts and the last flag change
		// nothing. The prompt is not an alert: its buttons never reach alertButtonClickedEvent.
		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool option)
		{
			if (reviewAsked) return;
			reviewAsked = true;
			Host.Print("[review] " + title + ": " + message);
		}

		public static void resetAskForReview()
		{
			reviewAsked = false;
		}

		/// Closes any alert, forgets the review prompt and the event's subscribers, for a fresh
		/// session in the same process.
		public static void Reset()
		{
			openAlertTitle = null;
			openAlertButtons = null;
			reviewAsked = false;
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
