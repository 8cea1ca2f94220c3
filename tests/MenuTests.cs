// The menus: the start through the splash to the main menu, and the credits screen.
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void SplashAndLogoReachTheMainMenuWithMusic()
	{
		using (Game game = new Game())
		{
			// The check comes before any frame is stepped: building the scene in the Game
			// constructor runs no frame.
			Assert.Equal(LoopHandler.SPLASH_STATE, game.Screen);
			game.ToMainMenu();
			Assert.True(game.Shows("Start") && game.Shows("Credits") && game.Shows("Quit"));
			Assert.True(Scene.audio.ASMusic.isPlaying);
		}
	}

	[Fact]
	public void CreditsAndBackByButtonOrEscape()
	{
		using (Game game = new Game())
		{
			game.ToMainMenu();
			game.Tap("Credits");
			game.RunTo(LoopHandler.CREDITS_STATE);
			game.Tap("Back01");
			game.RunTo(LoopHandler.MAIN_STATE);
			game.Tap("Credits");
			game.RunTo(LoopHandler.CREDITS_STATE);
			// Escape, the Android back key in Unity, must leave the credits screen just as Back01
			// does.
			game.Key("escape");
			game.RunTo(LoopHandler.MAIN_STATE);
		}
	}
}
