/*
 * A button whose position and bounds are those of a sprite made from the given texture. On press
 * it tints the sprite grey so it looks darker, and on release it sets the sprite colour back to
 * white, which means no tint.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// A button drawn as a picture, darkened while it is held down.
    /// </summary>
    public class SpriteButton : Button
    {
        private static readonly Color PressedTint = new Color(180, 180, 180);

        protected Sprite mPicture;

        public SpriteButton(Texture texture, Window window)
            : base(window)
        {
            mPicture = new Sprite(texture);
        }

        public Sprite Picture => mPicture;

        public override Vector2f Position
        {
            get => mPicture.Position;
            set => mPicture.Position = value;
        }

        public override FloatRect Bounds => mPicture.GetGlobalBounds();

        public override void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mPicture, states);
        }

        /// <summary>
        /// Only the sprite is disposed; the texture passed in stays owned by the caller.
        /// </summary>
        public override void Dispose()
        {
            mPicture.Dispose();
        }

        protected override void DoOnPress()
        {
            base.DoOnPress();
            mPicture.Color = PressedTint;
        }

        protected override void DoOnRelease()
        {
            mPicture.Color = Color.White;
            base.DoOnRelease();
        }
    }
}
