/*
 * A button drawn and hit-tested as the given Text, whose global bounds serve as its clickable
 * area; it takes ownership of that Text and disposes it. In test mode each Draw also outlines
 * those bounds in the text's fill colour.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// A button drawn as a text. In test mode its clickable bounds are outlined.
    /// </summary>
    public class TextButton : Button
    {
        private readonly bool mTestMode;

        public TextButton(Text text, Window window, bool testMode)
            : base(window)
        {
            Text = text;
            mTestMode = testMode;
        }

        public Text Text { get; }

        public override Vector2f Position
        {
            get => Text.Position;
            set => Text.Position = value;
        }

        public override FloatRect Bounds => Text.GetGlobalBounds();

        public override void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(Text, states);
            if (mTestMode)
            {
                var bounds = Bounds;
                // A new one-pixel outline is created and disposed on every draw, so it follows the
                // text's current bounds after any move.
                using var outline = new RectangleShape(new Vector2f(bounds.Width, bounds.Height))
                {
                    Position = new Vector2f(bounds.Left, bounds.Top),
                    FillColor = Color.Transparent,
                    OutlineColor = Text.FillColor,
                    OutlineThickness = 1
                };
                target.Draw(outline, states);
            }
        }

        public override void Dispose()
        {
            Text.Dispose();
        }
    }
}
