/*
 * Flashes a semi-transparent red hint made of a large circle and a rectangle the size of one
 * piece. While IsActive is true, the first Update picks a random piece and moves both shapes
 * there, and later updates add up the elapsed time. Once ShownInterval has passed, the hint
 * switches itself off and resets, so the next activation picks a new piece.
 */
using System;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;

namespace Puzzler.Graphics
{
    public class HintingLocationSprite : Drawable, IUpdatable
    {
        private readonly RectangleShape mPieceLocation;
        private readonly CircleShape mHintingLocation;
        private bool mIsShown;
        private readonly float mHintRadius;
        private readonly IPuzzle mCurrentPuzzle;

        public bool IsActive
        {
            get => mIsShown;
            set
            {
                mIsShown = value;
            }
        }

        public Vector2f Position
        {
            get => mHintingLocation.Position;
            set => mHintingLocation.Position = value;
        }

        public Time ShownInterval { get; set; } = Time.FromSeconds(10);

        private readonly Random mRandom = new Random();
        private Time mStart = Time.Zero;
        private Time mTotalElapsed = Time.Zero;

        public HintingLocationSprite(IPuzzle puzzle, Vector2f exactPosition, Vector2f pieceSize, float totalXPieces)
        {
            mCurrentPuzzle = puzzle;
            var puzzleWidth = pieceSize.X*totalXPieces;
            // The radius is a fifth of the whole puzzle width, e.g. 100-pixel pieces, 10 across,
            // give a radius of 200.
            mHintRadius = puzzleWidth*0.2f;
            // The position given here is replaced on the first active Update.
            mHintingLocation = new CircleShape(mHintRadius, 360)
            {
                Position = exactPosition,
                FillColor = new Color(255, 0, 0, 125),
            };

            mPieceLocation = new RectangleShape(
                new Vector2f(pieceSize.X, pieceSize.Y))
            {
                Position = exactPosition,
                FillColor = new Color(255, 0, 0, 125),
                OutlineThickness = 0
            };
        }

        public void Draw(RenderTarget target, RenderStates states)
        {
            if (mIsShown)
            {
                target.Draw(mHintingLocation, states);
                target.Draw(mPieceLocation, states);
            }
        }

        public void Update(Time timeElapsed)
        {
            if (!IsActive)
            {
                return;
            }

            // mStart also marks that no piece has been chosen yet. It takes the first frame's
            // elapsed time, so a zero-length first frame makes the next update pick a piece again.
            if (mStart == Time.Zero)
            {
                mStart = timeElapsed;
                //Find a piece on which to show the hint
                var column = mRandom.Next(0, mCurrentPuzzle.Columns);
                var row = mRandom.Next(0, mCurrentPuzzle.Rows);
                var pieceOnHint = mCurrentPuzzle[column, row];
                mPieceLocation.Position = pieceOnHint.Position;
                // Taking the whole radius off centres the circle on this point.
                var hintX = column * pieceOnHint.GlobalLogicalBounds.Width - mHintRadius;
                var hintY = row * pieceOnHint.GlobalLogicalBounds.Height - mHintRadius;
                mHintingLocation.Position = new Vector2f(hintX, hintY);

            }else if (mStart + ShownInterval < mTotalElapsed)
            {
                // Reached once the added-up time passes the first frame's delta plus
                // ShownInterval, about 10 seconds by default. Clearing mIsShown also makes
                // IsActive false, so updates stop until it is set again.
                mIsShown = false;
                mStart = Time.Zero;
                mTotalElapsed = Time.Zero;
            }

            mTotalElapsed += timeElapsed;
        }
    }
}
