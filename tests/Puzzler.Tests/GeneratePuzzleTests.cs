using System;
using System.IO;
using Puzzler.Puzzlers;
using Puzzler.Scenes.SinglePlayer;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Gui;
using SimplyCode.SFML.Games.Scenes;
using Xunit;

namespace Puzzler.Tests
{
    public class GeneratePuzzleTests : IDisposable
    {
        private const string Title = "puzzler-test-generate";
        private const string PictureFile = "generate.png";

        private readonly RenderWindow mWindow = new RenderWindow(new VideoMode(1200, 800), Title, Styles.None);
        private readonly FileGameResources mResources = new FileGameResources("Resources");

        /// <summary>
        /// Menu, select-puzzle screen, generate screen (typed picture, type, Normal 25 x 20, Play),
        /// then Pause from the HUD and Continue; the pieces tile the guide picture.
        /// </summary>
        [Theory]
        [InlineData(PuzzleGeneratorType.Cubic)]
        [InlineData(PuzzleGeneratorType.Jigsaw)]
        public void PlayOnTheGenerateScreenBuildsThePuzzleChosen(PuzzleGeneratorType type)
        {
            using (var picture = new Image(500, 400, Color.Cyan))
            {
                picture.SaveToFile(PictureFile);
            }

            var game = new TestPuzzleGame(mWindow);
            game.InitializeComponents();
            game.RunFrame();
            var input = new DesktopInput(Title, game.RunFrame);
            input.Click(new Vector2f(140, 60));
            input.Click(new Vector2f(140, 60));
            Assert.IsType<GeneratePuzzleScene>(game.CurrentScene);

            Vector2f playPosition;
            using (var centredPlay = mWindow.CreateTextCentered(mResources, "Play", 100))
            {
                playPosition = centredPlay.Position;
            }

            input.Click(playPosition + new Vector2f(100, 120));
            input.Type(PictureFile);
            if (type == PuzzleGeneratorType.Cubic)
            {
                input.Click(CentreOf("Cubic", playPosition + new Vector2f(-50, 200)));
            }

            input.Click(CentreOf("Normal (500)", playPosition + new Vector2f(0, 400)));
            input.Click(CentreOf("Play", playPosition + new Vector2f(-50, 0)));
            Assert.IsType<SinglePlayerScene>(game.CurrentScene);

            PauseSceneState paused = null;
            game.CurrentScene.OnSceneChangeRequest += state => paused = state as PauseSceneState ?? paused;
            input.Click(new Vector2f(190, 20));
            Assert.IsType<PauseGameScene>(game.CurrentScene);
            var puzzle = paused.CurrentPuzzle.CurrentPuzzle;
            Assert.Equal(25, puzzle.Columns);
            Assert.Equal(20, puzzle.Rows);
            Assert.IsType(type == PuzzleGeneratorType.Cubic ? typeof(PuzzlePiece) : typeof(JigsawPiece), puzzle[0, 0]);

            input.Click(new Vector2f(600, 190));
            Assert.IsType<SinglePlayerScene>(game.CurrentScene);
            var first = paused;
            input.Click(new Vector2f(190, 20));
            Assert.NotSame(first, paused);
            Assert.Same(first.CurrentPuzzle, paused.CurrentPuzzle);

            var guide = paused.TransparentImage.GetGlobalBounds();
            Assert.Equal(guide.Width, puzzle[0, 0].GlobalLogicalBounds.Width * 25, 1);
            Assert.Equal(guide.Height, puzzle[0, 0].GlobalLogicalBounds.Height * 20, 1);
        }

        public void Dispose()
        {
            File.Delete(PictureFile);
            mWindow.Close();
            mWindow.Dispose();
        }

        private Vector2f CentreOf(string label, Vector2f position)
        {
            using var text = new Text(label, mResources.GetFont("ARIAL.TTF")) { Position = position };
            var bounds = text.GetGlobalBounds();
            return new Vector2f(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
        }
    }
}
