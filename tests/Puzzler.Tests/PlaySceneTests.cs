using System;
using System.IO;
using System.Linq;
using Puzzler.Graphics;
using Puzzler.Puzzlers;
using Puzzler.Scenes.SinglePlayer;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Xunit;

namespace Puzzler.Tests
{
    /// <summary>
    /// The play screen in the running game (1200 x 800): DEBUG cubic puzzles over a 1200 x 300
    /// picture with their pieces laid in the band below the guide.
    /// </summary>
    public class PlaySceneTests : IDisposable
    {
        private const string Title = "puzzler-test-scene";
        private const string PictureFile = "scene.png";

        private static readonly Vector2f PauseButton = new Vector2f(190, 20);
        private static readonly Vector2f PieceCentre = new Vector2f(200, 50);

        private readonly RenderWindow mWindow = new RenderWindow(new VideoMode(1200, 800), Title, Styles.None);
        private readonly TestPuzzleGame mGame;
        private readonly DesktopInput mInput;

        public PlaySceneTests()
        {
            using (var picture = new Image(1200, 300, Color.Green))
            {
                picture.SaveToFile(PictureFile);
            }

            mGame = new TestPuzzleGame(mWindow);
            mGame.InitializeComponents();
            mGame.RunFrame();
            mInput = new DesktopInput(Title, mGame.RunFrame);
        }

        /// <summary>
        /// Zoomed out to 2, a press on empty space whose window coordinates lie on a piece's place in
        /// the view still pans, and the view follows the cursor unit for unit.
        /// </summary>
        [Fact]
        public void DraggingEmptySpaceWhileZoomedOutKeepsThePointUnderTheCursor()
        {
            StartDebugPuzzle();
            mInput.Scroll(10);
            var grabbed = mWindow.MapPixelToCoords(new Vector2i(100, 450));

            mInput.Drag(new Vector2f(100, 450), new Vector2f(300, 550));

            var underCursor = mWindow.MapPixelToCoords(new Vector2i(300, 550));
            Assert.Equal(-400, grabbed.X, 1);
            Assert.Equal(grabbed.X, underCursor.X, 1);
            Assert.Equal(grabbed.Y, underCursor.Y, 1);
        }

        [Fact]
        public void ExitOnTheHudGoesBackToTheSelectPuzzleScreen()
        {
            mGame.Generate(mInput, PictureFile, PuzzleGeneratorType.Cubic, "DEBUG (9)", 0);

            mInput.Click(new Vector2f(60, 20));

            Assert.IsType<SelectPuzzleScene>(mGame.CurrentScene);
        }

        /// <summary>
        /// One piece placed in a first puzzle, left through Pause and Exit; a second puzzle completed
        /// shows only its own nine pieces.
        /// </summary>
        [Fact]
        public void ASecondPuzzleCountsItsStatisticsFromZero()
        {
            var first = StartDebugPuzzle();
            mInput.Drag(first[0, 0].Position + PieceCentre, PieceCentre);
            mInput.Click(PauseButton);
            mInput.Click(new Vector2f(600, 490));

            var second = StartDebugPuzzle();
            foreach (var piece in second.ToList())
            {
                mInput.Drag(piece.Position + PieceCentre, new Vector2f(piece.Index % 3 * 400, piece.Index / 3 * 100) + PieceCentre);
            }

            var shown = new RecordingTarget();
            mGame.CurrentScene.Draw(shown, new RenderStates());
            var lines = shown.Drawn.OfType<Text>().Select(text => text.DisplayedString).ToList();
            Assert.Contains("Pieces Placed: 9", lines);
            Assert.Contains("Pieces Moved: 8", lines);

            // Ends the completed puzzle's firework loop.
            mGame.CurrentScene.Dispose();
        }

        [Fact]
        public void AFireworkParticleShrinksFromFullSizeToItsTargetScale()
        {
            var particle = new FireworkParticle(new Vector2f(), 10, Color.Red, Time.FromSeconds(3)) { ScaleTo = 0.1f };
            var scales = Enumerable.Range(0, 6).Select(step =>
            {
                particle.Update(Time.FromSeconds(0.5f));
                var shown = new RecordingTarget();
                particle.Draw(shown, new RenderStates());
                return ((CircleShape)shown.Drawn.Single()).Scale.X;
            }).ToList();

            Assert.Equal(1f, scales[0], 3);
            Assert.Equal(0.55f, scales[3], 3);
            Assert.InRange(scales[5], 0.1f, 0.55f);
        }

        public void Dispose()
        {
            File.Delete(PictureFile);
            mWindow.Close();
            mWindow.Dispose();
        }

        /// <summary>
        /// Generates the puzzle from the main menu, takes it from the HUD's Pause (then Continue) and
        /// lays it out below the guide.
        /// </summary>
        private IPuzzle StartDebugPuzzle()
        {
            mGame.Generate(mInput, PictureFile, PuzzleGeneratorType.Cubic, "DEBUG (9)", 0);
            PauseSceneState paused = null;
            mGame.CurrentScene.OnSceneChangeRequest += state => paused = state as PauseSceneState ?? paused;
            mInput.Click(PauseButton);
            mInput.Click(new Vector2f(600, 190));
            var puzzle = paused.CurrentPuzzle.CurrentPuzzle;
            TestPuzzleGame.LayOutBelowGuide(puzzle);
            return puzzle;
        }
    }
}
