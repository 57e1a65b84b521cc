using Puzzler.Puzzlers;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Gui;

namespace Puzzler.Tests
{
    /// <summary>
    /// The game with one frame of its GameLoop callable from a test.
    /// </summary>
    internal sealed class TestPuzzleGame : PuzzleGame
    {
        public TestPuzzleGame(RenderWindow window)
            : base(window, new FileGameResources("Resources"))
        {
        }

        public void RunFrame()
        {
            mWindow.DispatchEvents();
            Update(Time.FromMilliseconds(16));
            Draw(mWindow);
            mWindow.Display();
        }

        /// <summary>
        /// From the main menu through the select-puzzle screen to the generate screen, where it
        /// types the picture, picks the type and the difficulty in the given row (0 is DEBUG) and
        /// presses Play.
        /// </summary>
        public void Generate(DesktopInput input, string pictureFile, PuzzleGeneratorType type, string difficulty, int row)
        {
            input.Click(new Vector2f(140, 60));
            input.Click(new Vector2f(140, 60));
            Vector2f playPosition;
            using (var centredPlay = mWindow.CreateTextCentered(mGameResources, "Play", 100))
            {
                playPosition = centredPlay.Position;
            }

            input.Click(playPosition + new Vector2f(100, 120));
            input.Type(pictureFile);
            if (type == PuzzleGeneratorType.Cubic)
            {
                input.Click(CentreOf("Cubic", playPosition + new Vector2f(-50, 200)));
            }

            input.Click(CentreOf(difficulty, playPosition + new Vector2f(0, 300 + 50 * row)));
            input.Click(CentreOf("Play", playPosition + new Vector2f(-50, 0)));
        }

        /// <summary>
        /// Lays the scattered pieces of a DEBUG puzzle over a 1200 x 300 picture (guide at the top,
        /// pieces 400 x 100) in the band below the guide: piece (i, j) in cell (2 - i, 2 - j).
        /// </summary>
        public static void LayOutBelowGuide(IPuzzle puzzle)
        {
            foreach (var piece in puzzle)
            {
                piece.Position = new Vector2f((2 - piece.Index % 3) * 400, 300 + (2 - piece.Index / 3) * 100);
                piece.GlobalLogicalBounds.X = piece.Position.X;
                piece.GlobalLogicalBounds.Y = piece.Position.Y;
            }
        }

        private Vector2f CentreOf(string label, Vector2f position)
        {
            using var text = new Text(label, mGameResources.GetFont("ARIAL.TTF")) { Position = position };
            var bounds = text.GetGlobalBounds();
            return new Vector2f(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
        }
    }
}
