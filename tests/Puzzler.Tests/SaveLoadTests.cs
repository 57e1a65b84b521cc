/*
 * Round-trips a game through save and load using only simulated clicks and drags. Any existing
 * save file is removed first. A DEBUG cubic puzzle is generated and its pieces are arranged, then
 * the game is saved from the pause menu, exited to the main menu, and reloaded. The checks cover
 * piece positions, guide bounds, hit testing, and that a joined pair still moves as one. The
 * captured pause state is the only route to the puzzle, and Dispose deletes both the save file and
 * the picture.
 */
using System;
using System.IO;
using System.Linq;
using Puzzler.Puzzlers;
using Puzzler.Scenes;
using Puzzler.Scenes.SinglePlayer;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games.Saving;
using Xunit;

namespace Puzzler.Tests
{
    public class SaveLoadTests : IDisposable
    {
        private const string Title = "puzzler-test-save";
        private const string PictureFile = "save.png";

        /// <summary>
        /// Button points are in the 1200 x 800 window, and PieceCentre is half of a 400 x 100
        /// piece, so drags grab pieces by their middle.
        /// </summary>
        private static readonly Vector2f PauseButton = new Vector2f(190, 20);
        private static readonly Vector2f ContinueButton = new Vector2f(600, 190);
        private static readonly Vector2f PieceCentre = new Vector2f(200, 50);

        private readonly RenderWindow mWindow = new RenderWindow(new VideoMode(1200, 800), Title, Styles.None);

        /// <summary>
        /// A DEBUG cubic puzzle over a 1200 x 300 picture (guide at the top, pieces 400 x 100) with
        /// one piece placed and two joined; Pause, Save, Exit, then Play, Load saved and Pause again.
        /// </summary>
        [Fact]
        public void LoadSavedBringsBackTheSavedPuzzleWithItsPlacedPieceAndGroup()
        {
            File.Delete(BinaryFileSaveLoadArrange.SaveFileName);
            // There must be no save yet, otherwise Load saved could pick up a previous run.
            Assert.False(BinaryFileSaveLoadArrange.Begin().CanUnpack());
            using (var picture = new Image(1200, 300, Color.Green))
            {
                picture.SaveToFile(PictureFile);
            }

            var game = new TestPuzzleGame(mWindow);
            game.InitializeComponents();
            game.RunFrame();
            var input = new DesktopInput(Title, game.RunFrame);
            game.Generate(input, PictureFile, PuzzleGeneratorType.Cubic, "DEBUG (9)", 0);
            PauseSceneState paused = null;
            game.CurrentScene.OnSceneChangeRequest += state => paused = state as PauseSceneState ?? paused;
            // Pausing and continuing once captures a pause state, which gives the test the puzzle
            // and the guide bounds.
            input.Click(PauseButton);
            input.Click(ContinueButton);
            var saved = paused.CurrentPuzzle.CurrentPuzzle;
            var guide = paused.TransparentImage.GetGlobalBounds();

            TestPuzzleGame.LayOutBelowGuide(saved);

            // Piece [2, 2] is dropped near a point on the guide so it snaps and counts as placed.
            input.Drag(saved[2, 2].Position + PieceCentre, new Vector2f(815, 190) + PieceCentre);
            // Piece [0, 0] is dropped 390 left and 8 up of [1, 0], so it joins 400 to the left of
            // it.
            input.Drag(saved[0, 0].Position + PieceCentre, saved[1, 0].Position + new Vector2f(-390, -8) + PieceCentre);
            // Positions are recorded after the snaps, in the puzzle's enumeration order, for
            // comparison after loading.
            var places = saved.Select(piece => piece.Position.AsTuple()).ToList();

            input.Click(PauseButton);
            // This click is Save, after which the save file can be unpacked, and the next click is
            // Exit back to the main menu.
            input.Click(new Vector2f(600, 340));
            Assert.True(BinaryFileSaveLoadArrange.Begin().CanUnpack());
            input.Click(new Vector2f(600, 490));
            Assert.IsType<MainMenuScene>(game.CurrentScene);
            // (140, 60) is Play on the main menu, and (140, 280) is Load saved on the
            // select-puzzle screen.
            input.Click(new Vector2f(140, 60));
            input.Click(new Vector2f(140, 280));
            Assert.IsType<SinglePlayerScene>(game.CurrentScene);
            input.Click(PauseButton);

            var loaded = paused.CurrentPuzzle;
            // The loaded puzzle is a new object whose pieces sit where the saved ones did.
            Assert.NotSame(saved, loaded.CurrentPuzzle);
            Assert.Equal(places, loaded.CurrentPuzzle.Select(piece => piece.Position.AsTuple()));
            Assert.Equal(guide, paused.TransparentImage.GetGlobalBounds());
            // Hit testing uses the restored positions: one point is empty and the other is over a
            // piece.
            Assert.False(loaded.IsAbovePiece(new Vector2i(1000, 250)));
            Assert.True(loaded.IsAbovePiece(new Vector2i(600, 550)));

            input.Click(ContinueButton);
            // Dragging 250 up from (600, 550) moves the restored pair together, [1, 0] to (400,
            // 250) and [0, 0] to (0, 250), still 400 apart, so the join survived the save.
            input.Drag(new Vector2f(600, 550), new Vector2f(600, 300));
            Assert.Equal((400f, 250f), loaded.CurrentPuzzle[1, 0].Position.AsTuple());
            Assert.Equal((0f, 250f), loaded.CurrentPuzzle[0, 0].Position.AsTuple());
        }

        public void Dispose()
        {
            File.Delete(BinaryFileSaveLoadArrange.SaveFileName);
            File.Delete(PictureFile);
            mWindow.Close();
            mWindow.Dispose();
        }
    }
}
