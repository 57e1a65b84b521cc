using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace SimplyCode.SFML.Games.Extensions
{
    public static class TransformableExtensions
    {
        /// <summary>
        /// Moves the object across so that bounds of its width sit in the middle of the window.
        /// </summary>
        public static void CenterX(this Transformable transformable, FloatRect bounds, Window window)
        {
            transformable.Position = new Vector2f((window.Size.X - bounds.Width) / 2, transformable.Position.Y);
        }
    }
}
