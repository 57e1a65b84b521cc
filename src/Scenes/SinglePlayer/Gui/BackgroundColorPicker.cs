/*
 * Keeps a strip of color buttons docked at the bottom of the window, with only a fifth of its
 * height showing. It slides up into full view while the mouse is over it and slides back down once
 * the mouse leaves. Update drives this with two flags, mIsPlayingMoveAnimation and mIsFullyUp, and
 * moves the strip and its buttons by the same offset so the buttons stay in place on it. One
 * ColorPickerButton is made per entry in mColorsToPick, and pressing one changes the game's clear
 * color.
 */
using Puzzler.Behavior;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Abstract;
using SimplyCode.SFML.Games.Gui;
using SimplyCode.SFML.Games.Scenes;
using System;
using System.Collections.Generic;

namespace Puzzler.Scenes.SinglePlayer.Gui
{
    public class BackgroundColorPicker : IGuiControl, Drawable, IUpdatable, IDisposable
    {
        private Sprite mBackgroundColorPicker;

        private bool mIsPlayingMoveAnimation;
        private bool mIsFullyUp;
        private RenderWindow mWindow;
        /// <summary>
        /// Slide speed in pixels per second, pointing down; Update subtracts it to rise and adds it
        /// to sink, so at 60 frames per second each frame moves about 8.3 pixels.
        /// </summary>
        private Vector2f mMoveVelocity = new Vector2f(0, 500f);
        private readonly List<ColorPickerButton> mColorsButton = new List<ColorPickerButton>();
        private readonly Color[] mColorsToPick = new Color[]
        {
            GraphicsConfig.LightBlue,
            GraphicsConfig.LightPink,
            GraphicsConfig.LightenGreen,
            Color.White,
            GraphicsConfig.DarkRed ,
            GraphicsConfig.GrayTransparent,
            Color.Magenta
        };

        public BackgroundColorPicker(IRenderedGame render, RenderWindow parentWindow,
            IGameResources resources)
        {
            mWindow = parentWindow;
            // Centres the strip horizontally; for example, a 1280-wide window and an 800-wide
            // texture give x = 640 - 400 = 240.
            var center = parentWindow.Size.X / 2;
            mBackgroundColorPicker = new Sprite(resources.GetTexture("colorPickerHud.png"));
            var x = center - (mBackgroundColorPicker.TextureRect.Width / 2);
            var additionalHeight = mBackgroundColorPicker.TextureRect.Height / 5;
            var y = parentWindow.Size.Y - additionalHeight;
            mBackgroundColorPicker.Position = new Vector2f(x, y);

            var normalTexture = resources.GetTexture("colorPickerButton.png");
            var index = 0;
            foreach (var color in mColorsToPick)
            {
                var button = new ColorPickerButton(render ,parentWindow, normalTexture, color);
                // Buttons sit 100 pixels apart, starting 33 pixels in and 43 pixels down from the
                // strip's corner, and keep that offset while the strip moves.
                button.Position = new Vector2f(x + 33 + index*100, y+43);
                mColorsButton.Add(button);
                index++;
            }
        }

        public Vector2f Position
        {
            get => mBackgroundColorPicker.Position;
            set => mBackgroundColorPicker.Position = value;
        }

        public FloatRect Bounds => mBackgroundColorPicker.GetGlobalBounds();

        public bool Enabled { get; set; }

        public void Dispose()
        {
            mBackgroundColorPicker.Dispose();
            mBackgroundColorPicker = null;
            mWindow = null;
            // Each button's picture texture is disposed together with the button; the shared
            // colorPickerButton.png texture from the resources is not disposed here.
            foreach (var button in mColorsButton)
            {
                button.Picture.Texture.Dispose();
                button.Dispose();
            }
        }
        public void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mBackgroundColorPicker, states);
            foreach (var button in mColorsButton)
            {
                target.Draw(button, states);
            }
        }
        public void Update(Time timeElapsed)
        {
            if (mIsPlayingMoveAnimation && !mIsFullyUp)
            {
                var offset = mMoveVelocity * timeElapsed.AsSeconds();
                mBackgroundColorPicker.Position -= offset;
                foreach (var button in mColorsButton)
                {
                    button.Position -= offset;
                }
                // Rising ends when the top reaches window height minus texture height, so the
                // whole texture is visible; only the strip is snapped to that line, and the return
                // skips the hover check and button updates for this frame.
                if (mBackgroundColorPicker.Position.Y <= mWindow.Size.Y - mBackgroundColorPicker.Texture.Size.Y)
                {
                    mBackgroundColorPicker.Position = new Vector2f(mBackgroundColorPicker.Position.X,
                        mWindow.Size.Y - mBackgroundColorPicker.Texture.Size.Y);
                    mIsPlayingMoveAnimation = false;
                    mIsFullyUp = true;
                    return;
                }
                
            }
            else if (mIsPlayingMoveAnimation && mIsFullyUp)
            {
                var offset = mMoveVelocity * timeElapsed.AsSeconds();
                mBackgroundColorPicker.Position += offset;
                foreach (var button in mColorsButton)
                {
                    button.Position += offset;
                }
                // Sinking ends at window height minus a fifth of the texture height, the same
                // resting line the constructor uses.
                var y = mBackgroundColorPicker.Texture.Size.Y / 5;
                if (mBackgroundColorPicker.Position.Y >= mWindow.Size.Y- y)
                {
                    mBackgroundColorPicker.Position = new Vector2f(mBackgroundColorPicker.Position.X,
                        mWindow.Size.Y - y);
                    mIsPlayingMoveAnimation = false;
                    mIsFullyUp = false;
                    return;
                }
            }

            // The hover check runs on every frame where no animation finished, and the bounds
            // follow the strip's current position. A rise is not reversed when the mouse leaves
            // partway; the strip finishes rising and then starts sinking on a later frame.
            var position = Mouse.GetPosition(mWindow);
            var bounds = mBackgroundColorPicker.GetGlobalBounds();

            var isInBounds = bounds.Contains(position.X, position.Y);
            if (isInBounds && !mIsPlayingMoveAnimation && !mIsFullyUp)
            {
                mIsPlayingMoveAnimation = true;
            }
            else if(!isInBounds && mIsFullyUp)
            {
                mIsPlayingMoveAnimation = true;
            }

            foreach (var button in mColorsButton)
            {
                button.Update(timeElapsed);
            }
        }
    }
}
