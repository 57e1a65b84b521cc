/*
 * Drives the game end to end through its screens to check that the generate screen builds a puzzle
 * of the chosen generator type. A plain cyan picture is written to disk. A test game is started on
 * a borderless window, and simulated clicks walk from the menu to Play on the generate screen. A
 * handler on the single-player scene's change request captures each PauseSceneState, which is the
 * test's only route to the running puzzle and the guide picture. Each test instance owns one
 * window and the picture file, and Dispose removes both.
 */
using System;
using System.IO;
using Puzzler.Puzzlers;
using Puzzler.Scenes.SinglePlayer;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;

namespace Puzzler.Tests
{
    public class GeneratePuzzleTests : IDisposable
    {
        private const string Title = "puzzler-test-generate";
        private const string PictureFile = "generate.png";

        private readonly RenderWindow mWindow = new RenderWindow(new VideoMode(1200, 800), Title, Styles.None);

        /// <summary>
        /// Menu, select-puzzle screen, generate screen (typed picture, type, Normal 25 x 20, Play),
        /// then Pause from the HUD and Continue; the pieces tile the guide picture.
        /// </summary>
        [Theory]
        [InlineData(PuzzleGeneratorType.Cubic)]
        [InlineData(PuzzleGeneratorType.Jigsaw)]
        public void PlayOnTheGenerateScreenBuildsThePuzzleChosen(PuzzleGeneratorType type)
        {
            // The picture exists only so the generate screen can load it by file name, and the
            // using block frees the image once it is saved.
            using (var picture = new Image(500, 400, Color.Cyan))
            {
                picture.SaveToFile(PictureFile);
            }

            var game = new TestPuzzleGame(mWindow);
            game.InitializeComponents();
            // One frame runs before any input so the main menu is the current scene when the first
            // click arrives.
            game.RunFrame();
            var input = new DesktopInput(Title, game.RunFrame);
            game.Generate(input, PictureFile, type, "Normal (500)", 2);
            Assert.IsType<SinglePlayerScene>(game.CurrentScene);

            PauseSceneState paused = null;
            // The `?? paused` keeps the last captured pause state when a change request carries
            // some other state.
            game.CurrentScene.OnSceneChangeRequest += state => paused = state as PauseSceneState ?? paused;
            input.Click(new Vector2f(190, 20));
            Assert.IsType<PauseGameScene>(game.CurrentScene);
            var puzzle = paused.CurrentPuzzle.CurrentPuzzle;
            Assert.Equal(25, puzzle.Columns);
            Assert.Equal(20, puzzle.Rows);
            // Cubic generation yields plain PuzzlePiece and Jigsaw yields JigsawPiece, and only
            // the top-left piece is checked.
            Assert.IsType(type == PuzzleGeneratorType.Cubic ? typeof(PuzzlePiece) : typeof(JigsawPiece), puzzle[0, 0]);

            input.Click(new Vector2f(600, 190));
            Assert.IsType<SinglePlayerScene>(game.CurrentScene);
            var first = paused;
            input.Click(new Vector2f(190, 20));
            // A second pause makes a new state object that wraps the same puzzle holder, so
            // resuming and pausing again does not rebuild the puzzle.
            Assert.NotSame(first, paused);
            Assert.Same(first.CurrentPuzzle, paused.CurrentPuzzle);

            var guide = paused.TransparentImage.GetGlobalBounds();
            // With precision 1, the widths must agree to one decimal place: 25 piece widths across
            // and, below, 20 piece heights down cover the guide exactly.
            Assert.Equal(guide.Width, puzzle[0, 0].GlobalLogicalBounds.Width * 25, 1);
            Assert.Equal(guide.Height, puzzle[0, 0].GlobalLogicalBounds.Height * 20, 1);
        }

        public void Dispose()
        {
            File.Delete(PictureFile);
            mWindow.Close();
            mWindow.Dispose();
        }
    }
}
