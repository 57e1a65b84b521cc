/*
 * Draws a FloatRect as an outline only: the rectangle's left and top become the shape's position,
 * its width and height the shape's size, and the fill stays transparent so whatever lies beneath
 * shows through.
 */
using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.DebugHelpers
{
    /// <summary>
    /// An outline of a rectangle, for showing bounds while debugging.
    /// </summary>
    public class DebugRectangle : Drawable
    {
        private readonly RectangleShape mShape;

        public DebugRectangle(FloatRect rectangle, Color color, uint thickness)
        {
            mShape = new RectangleShape(new Vector2f(rectangle.Width, rectangle.Height))
            {
                Position = new Vector2f(rectangle.Left, rectangle.Top),
                FillColor = Color.Transparent,
                OutlineColor = color,
                OutlineThickness = thickness
            };
        }

        /// <summary>
        /// Setting this moves the outline but keeps its size.
        /// </summary>
        public Vector2f Position
        {
            get => mShape.Position;
            set => mShape.Position = value;
        }

        public void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mShape, states);
        }
    }
}
