/*
 * Starts a test game in a borderless 1200 x 800 window and runs one frame so the main menu is
 * current. It then clicks Play through simulated input and expects the select-puzzle screen. The
 * window is closed and disposed after each test.
 */
using System;
using Puzzler.Scenes;
using Puzzler.Scenes.SinglePlayer;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;

namespace Puzzler.Tests
{
    public class StartTests : IDisposable
    {
        private const string Title = "puzzler-test-start";

        private readonly RenderWindow mWindow = new RenderWindow(new VideoMode(1200, 800), Title, Styles.None);

        [Fact]
        public void PlayOnTheMainMenuOpensTheSelectPuzzleScreen()
        {
            var game = new TestPuzzleGame(mWindow);
            game.InitializeComponents();
            game.RunFrame();
            Assert.IsType<MainMenuScene>(game.CurrentScene);

            // (140, 60) is the Play button on the main menu, the same point SaveLoadTests clicks
            // to leave the menu.
            new DesktopInput(Title, game.RunFrame).Click(new Vector2f(140, 60));

            Assert.IsType<SelectPuzzleScene>(game.CurrentScene);
        }

        public void Dispose()
        {
            mWindow.Close();
            mWindow.Dispose();
        }
    }
}
