/*
 * Lets the player choose between jigsaw and cubic pieces using two text buttons separated by a "|"
 * label, and exposes the choice as ChosenPieceType. Jigsaw starts selected and red. Each click
 * handler sets the type, turns the old chosen button black and turns the new one red. The
 * constructor places everything once from the given position, and Update passes the frame time
 * only to the two buttons, since the separator is plain text.
 */
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Gui;
using Puzzler.Puzzlers;

namespace Puzzler.Scenes.SinglePlayer.Gui
{
    public class PuzzleTypeSelector : IGuiControl
    {
        private TextButton mCubicButton;
        private Text mSeperator;
        private TextButton mJigsawButton;
        /// <summary>
        /// Tracks which of the two buttons is red, so a click can turn it back to black.
        /// </summary>
        private TextButton mChosenButton;
        public PuzzleTypeSelector(Vector2f position, RenderWindow window, IGameResources resoucres)
        {
            var font = resoucres.GetFont("ARIAL.TTF");
            var cubicText = new Text("Cubic", font);
            mCubicButton = new TextButton(cubicText, window, true);
            mCubicButton.OnPress += CubicButtonClick;
            mCubicButton.Position = position;
            mCubicButton.Text.FillColor = Color.Black;
            mSeperator = new Text("|", font);
            // Each element starts 10 past the right edge of the one before it, all on Cubic's row.
            // If Cubic is at x = 100 and its text is 60 wide, the separator goes at x = 170.
            mSeperator.Position = new Vector2f(mCubicButton.Position.X + mCubicButton.Text.GetGlobalBounds().Width + 10, mCubicButton.Position.Y);
            var jigSawText = new Text("Jigsaw", font);
            mJigsawButton = new TextButton(jigSawText, window, true);
            mJigsawButton.OnPress += JigsawButtonClick;
            // Jigsaw follows the separator in the same way, using the separator's measured width.
            mJigsawButton.Position = new Vector2f(mSeperator.Position.X + mSeperator.GetGlobalBounds().Width + 10, mCubicButton.Position.Y);
            mJigsawButton.Text.FillColor = Color.Red;
            mChosenButton = mJigsawButton;
            ChosenPieceType = PuzzleGeneratorType.Jigsaw;
        }

        public PuzzleGeneratorType ChosenPieceType { get; set; }

        void JigsawButtonClick()
        {
            ChosenPieceType = PuzzleGeneratorType.Jigsaw;
            mChosenButton.Text.FillColor = Color.Black;
            mChosenButton = mJigsawButton;
            mChosenButton.Text.FillColor = Color.Red;
        }

        void CubicButtonClick()
        {
            ChosenPieceType = PuzzleGeneratorType.Cubic;
            mChosenButton.Text.FillColor = Color.Black;
            mChosenButton = mCubicButton;
            mChosenButton.Text.FillColor = Color.Red;
        }

        public Vector2f Position { get; set; }
        public FloatRect Bounds { get; private set; }
        public bool Enabled { get; set; }
        
        public void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mJigsawButton, states);
            target.Draw(mSeperator, states);
            target.Draw(mCubicButton, states);
        }

        public void Update(Time timeElapsed)
        {
            mJigsawButton.Update(timeElapsed);
            mCubicButton.Update(timeElapsed);
        }

        /// <summary>
        /// Disposes the two buttons and the separator, then drops the references to them.
        /// </summary>
        public void Dispose()
        {
            mCubicButton.Dispose();
            mJigsawButton.Dispose();
            mSeperator.Dispose();
            mJigsawButton = null;
            mCubicButton = null;
            mSeperator = null;
        }
    }
}
