/*
 * Offers five difficulty levels as a vertical column of text buttons and keeps the one picked in
 * Chosen. The constructor pairs each DifficultyChosen preset with a button at the same index, so
 * mDifficulties[n] matches the n-th entry of mAllButtons, and the press handlers rely on that
 * index. Colour shows the selection: the chosen button's text is red and the rest are black, and
 * each handler keeps it that way by recolouring the old and new buttons. Setting Position lays out
 * the column, Update passes the frame time to each button, and Dispose detaches the handlers.
 */
using System.Collections.Generic;
using System.Linq;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Gui;

namespace Puzzler.Scenes.SinglePlayer.Gui
{
    public class DifficultySelect : IGuiControl
    {
        /// <summary>
        /// Buttons in the order they were added, which is also their top-to-bottom order in the
        /// Position setter.
        /// </summary>
        private readonly IList<TextButton> mAllButtons = new List<TextButton>();
        private readonly TextButton mDebugButton;
        private readonly TextButton mEasyButton;
        private readonly TextButton mNormalButton;
        private readonly TextButton mHardButton;
        private readonly TextButton mInsaneButton;
        /// <summary>
        /// The button currently shown in red. Each handler turns it black before moving this
        /// reference, so exactly one button is red at a time.
        /// </summary>
        private TextButton mChosenButton;
        private readonly List<DifficultyChosen> mDifficulties = new List<DifficultyChosen>();
        private Vector2f mPosition;
        private FloatRect mBounds;

        public DifficultySelect(Window parentWindow, IGameResources resources)
        {
            var testMode = true;
            var font = resources.GetFont("ARIAL.TTF");
            
            mDifficulties.Add(new DifficultyChosen{Difficulty = "DEBUG", WidthPieces = 3, HeightPieces = 3});
            mDebugButton = new TextButton(new Text(mDifficulties[0].ToString(), font){FillColor = Color.Red}, parentWindow, testMode);
            mDebugButton.OnPress += OnDebugButtonPress;
            mAllButtons.Add(mDebugButton);
            // Debug starts selected, which matches its red text and the Chosen value set at the
            // end.
            mChosenButton = mDebugButton;
            
            mDifficulties.Add(new DifficultyChosen{Difficulty = "Easy", WidthPieces = 10, HeightPieces = 10});
            mEasyButton = new TextButton(new Text(mDifficulties[1].ToString(), font) { FillColor = Color.Black },
                parentWindow, testMode);
            mEasyButton.OnPress += OnEasyButtonPress;
            mAllButtons.Add(mEasyButton);
            
            mDifficulties.Add(new DifficultyChosen{Difficulty = "Normal", WidthPieces = 25, HeightPieces = 20});
            mNormalButton = new TextButton(new Text(mDifficulties[2].ToString(), font) { FillColor = Color.Black },
                parentWindow, testMode);
            mNormalButton.OnPress += OnNormalButtonPress;
            mAllButtons.Add(mNormalButton);
            
            mDifficulties.Add(new DifficultyChosen{Difficulty = "Hard", WidthPieces = 50, HeightPieces = 20});
            mHardButton = new TextButton(new Text(mDifficulties[3].ToString(), font) { FillColor = Color.Black },
                parentWindow, testMode);
            mHardButton.OnPress += OnHardButtonPress;
            mAllButtons.Add(mHardButton);
            
            mDifficulties.Add(new DifficultyChosen{Difficulty = "Insane", WidthPieces = 100, HeightPieces = 40});
            mInsaneButton = new TextButton(new Text(mDifficulties[4].ToString(), font) { FillColor = Color.Black },
                parentWindow, testMode);
            mInsaneButton.OnPress += OnInsaneButtonPress;
            mAllButtons.Add(mInsaneButton);
            
            //Defaults to Debug;
            Chosen = mDifficulties[0];
        }

        private void OnDebugButtonPress()
        {
            Chosen = mDifficulties[0];
            // The text turns black before the reference moves. If Debug is already chosen, the
            // same button goes black and straight back to red.
            mChosenButton.Text.FillColor = Color.Black;
            mChosenButton = mDebugButton;
            mChosenButton.Text.FillColor = Color.Red;
        }

        private void OnEasyButtonPress()
        {
            Chosen = mDifficulties[1];
            mChosenButton.Text.FillColor = Color.Black;
            mChosenButton = mEasyButton;
            mChosenButton.Text.FillColor = Color.Red;
        }
        private void OnNormalButtonPress()
        {
            Chosen = mDifficulties[2];
            mChosenButton.Text.FillColor = Color.Black;
            mChosenButton = mNormalButton;
            mChosenButton.Text.FillColor = Color.Red;
        }
        private void OnHardButtonPress()
        {
            Chosen = mDifficulties[3];
            mChosenButton.Text.FillColor = Color.Black;
            mChosenButton = mHardButton;
            mChosenButton.Text.FillColor = Color.Red;
        }
        private void OnInsaneButtonPress()
        {
            Chosen = mDifficulties[4];
            mChosenButton.Text.FillColor = Color.Black;
            mChosenButton = mInsaneButton;
            mChosenButton.Text.FillColor = Color.Red;
        }

        public Vector2f Position
        {
            get => mPosition;
            set
            {
                mPosition = value;
                // Buttons sit 50 apart in list order. With Position (100, 200), Debug is at (100,
                // 200), Easy at (100, 250) and Insane at (100, 400).
                var i = 0;
                foreach (var button in mAllButtons)
                {
                    var x = mPosition.X;
                    var y = mPosition.Y + (50 * i);
                    button.Position = new Vector2f(x, y);
                    i++;
                }
            }
        }
        public FloatRect Bounds
        {
            get
            {
                // A zero width means the bounds have not been measured yet. Once a non-zero width
                // is found, the rectangle is kept and later calls return it unchanged.
                if (mBounds.Width == 0)
                {
                    // Left and top are the smallest values among the buttons, width is that of the
                    // widest button, and height adds up all the button heights.
                    FloatRect bounds = new FloatRect(
                        mAllButtons.Min(b => b.Bounds.Left),
                        mAllButtons.Min(b => b.Bounds.Top),
                        mAllButtons.Max(b => b.Bounds.Width),
                        mAllButtons.Sum(b => b.Bounds.Height));
                    mBounds = bounds;
                }

                return mBounds;
            }
        }

        /// <summary>
        /// The preset picked last. Only the constructor and the press handlers set it.
        /// </summary>
        public DifficultyChosen Chosen { get; private set; }
        public bool Enabled { get; set; }

        public void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mDebugButton, states);
            target.Draw(mEasyButton, states);
            target.Draw(mNormalButton, states);
            target.Draw(mHardButton, states);
            target.Draw(mInsaneButton, states);
        }

        public void Update(Time timeElapsed)
        {
            mDebugButton.Update(timeElapsed);
            mEasyButton.Update(timeElapsed);
            mNormalButton.Update(timeElapsed);
            mHardButton.Update(timeElapsed);
            mInsaneButton.Update(timeElapsed);
        }

        /// <summary>
        /// Unhooks the five press handlers, so later presses no longer change Chosen or the
        /// colours.
        /// </summary>
        public void Dispose()
        {
            mDebugButton.OnPress -= OnDebugButtonPress;
            mEasyButton.OnPress -= OnEasyButtonPress;
            mNormalButton.OnPress -= OnNormalButtonPress;
            mHardButton.OnPress -= OnHardButtonPress;
            mInsaneButton.OnPress -= OnInsaneButtonPress;
        }
    }
}
