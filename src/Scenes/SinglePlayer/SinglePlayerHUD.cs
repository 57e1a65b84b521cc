/*
 * Forms the single-player overlay. The constructor loads three button textures, scales each button
 * to half size and lines them up along the top, and each press is turned into a HudMessage through
 * GeneralNotification. Draw swaps the window to a private copy of the view taken at construction,
 * then restores the previous view, so the overlay stays put however the game view moves or zooms.
 * Update and Draw are forwarded to the colour picker and the buttons in the same order.
 */
using System;
using Puzzler.Scenes.SinglePlayer.Gui;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Abstract;
using SimplyCode.SFML.Games.Gui;

namespace Puzzler.Scenes.SinglePlayer
{
    /// <summary>
    /// The in-game overlay. It draws the colour picker and the exit, pause and hint buttons in a
    /// view of its own, and reports button presses as HudMessage action names.
    /// </summary>
    public class SinglePlayerHUD : IHud
    {
        private readonly RenderWindow mParentWindow;
        /// <summary>
        /// This is a copy of the window's view taken at construction; later changes to the game
        /// view do not reach it.
        /// </summary>
        private readonly View mHudView;

        private IGuiControl mBackgroundColorPicker;
        private SpriteButton mExitButton;
        private SpriteButton mPauseButton;
        private SpriteButton mHintButton;

        public SinglePlayerHUD(IRenderedGame render, RenderWindow parentWindow, IGameResources resources)
        {
            this.mParentWindow = parentWindow;
            this.mBackgroundColorPicker = new BackgroundColorPicker(render, parentWindow, resources);
            this.mHudView = new View(parentWindow.GetView());

            var exitTexture = resources.GetTexture("ButtonExit.png");
            var pauseTexture = resources.GetTexture("ButtonPause.png");
            var hintTexture = resources.GetTexture("ButtonHint.png");
            
            this.mExitButton = new SpriteButton(exitTexture, parentWindow)
            {
                Position = new Vector2f(0, 0),
            };
            this.mExitButton.Picture.Scale = new Vector2f(.5f, .5f);

            // The offsets come from the pause texture's width. At half scale a 100-pixel-wide
            // texture draws 50 wide, so pause starts at 50 + 10 = 60 and hint at 50 + 100 + 20 =
            // 170.
            this.mPauseButton = new SpriteButton(pauseTexture, parentWindow)
            {
                Position = new Vector2f((pauseTexture.Size.X / 2) + 10, 0)
            };
            this.mPauseButton.Picture.Scale = new Vector2f(.5f, .5f);

            this.mHintButton = new SpriteButton(hintTexture, parentWindow)
            {
                Position = new Vector2f((pauseTexture.Size.X / 2) + pauseTexture.Size.X + 20, 0)
            };
            this.mHintButton.Picture.Scale = new Vector2f(.5f, .5f);

            this.mExitButton.OnPress += ExitbuttonPressed;
            this.mPauseButton.OnPress += PauseButtonPressed;
            this.mHintButton.OnPress += HintButtonPressed;
        }

        private void HintButtonPressed()
        {
            // Because of the null-conditional call, a press with no subscribers does nothing.
            this.GeneralNotification?.Invoke(new HudMessage()
            {
                ActionName = "Hint"
            });
        }

        private void PauseButtonPressed()
        {
            this.GeneralNotification?.Invoke(new HudMessage
            {
                ActionName = "Pause"
            });
        }

        private void ExitbuttonPressed()
        {
            this.GeneralNotification?.Invoke(new HudMessage
            {
                ActionName = "Exit"
            });
        }

        public event Action<HudMessage> GeneralNotification;

        public void Dispose()
        {
            this.mBackgroundColorPicker.Dispose();
            this.mBackgroundColorPicker = null;
            
            this.mExitButton.OnPress -= ExitbuttonPressed;
            this.mExitButton.Dispose();
            this.mExitButton = null;

            this.mPauseButton.OnPress -= PauseButtonPressed;
            this.mPauseButton.Dispose();
            this.mPauseButton = null;

            this.mHintButton.OnPress -= HintButtonPressed;
            this.mHintButton.Dispose();
            this.mHintButton = null;

            // The view is disposed last; its field is readonly, so the reference stays.
            this.mHudView.Dispose();
        }

        public void Draw(RenderTarget target, RenderStates states)
        {
            // The previous view is copied before switching because SetView below replaces the
            // window's current one. The using declaration disposes the copy when Draw returns,
            // after the restore.
            using var lastView = new View(mParentWindow.GetView());
            mParentWindow.SetView(this.mHudView);
            target.Draw(this.mBackgroundColorPicker, states);
            target.Draw(this.mExitButton, states);
            target.Draw(this.mPauseButton, states);
            target.Draw(this.mHintButton, states);
            mParentWindow.SetView(lastView);
        }

        public void Update(Time timeElapsed)
        {
            this.mBackgroundColorPicker.Update(timeElapsed);
            this.mExitButton.Update(timeElapsed);
            this.mPauseButton.Update(timeElapsed);
            this.mHintButton.Update(timeElapsed);
        }
    }
}
