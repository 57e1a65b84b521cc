/*
 * Extension methods on a window that create a sprite button, a text button or a black text at a
 * given y, each centred across the window's width; text is always set in the ARIAL.TTF font, which
 * is fetched from the given resources.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games.Extensions;

namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// Makes controls centred across a window at a given height.
    /// </summary>
    public static class ControlFactory
    {
        /// <summary>
        /// The font file texts are written in.
        /// </summary>
        private const string DefaultFontName = "ARIAL.TTF";

        public static SpriteButton CreateSpriteButtonCentered(this Window window, IGameResources resources, string textureName, float y)
        {
            var button = new SpriteButton(resources.GetTexture(textureName), window);
            // Bounds is read while the sprite is still at the origin, so its width alone fixes the
            // left edge: a 200-pixel button in an 800-pixel window goes to x = 300.
            button.Position = new Vector2f((window.Size.X - button.Bounds.Width) / 2, y);
            return button;
        }

        public static TextButton CreateTextButtonCentered(this Window window, IGameResources resources, string text, float y)
        {
            // The button is made with test mode off, so no outline of its bounds is drawn.
            return new TextButton(window.CreateTextCentered(resources, text, y), window, false);
        }

        public static Text CreateTextCentered(this Window window, IGameResources resources, string text, float y)
        {
            var created = new Text(text, resources.GetFont(DefaultFontName)) { FillColor = Color.Black };
            created.Position = new Vector2f(0, y);
            created.CenterX(created.GetGlobalBounds(), window);
            return created;
        }
    }
}
