using System.Collections.Generic;
using SFML.Graphics;

namespace Puzzler.Tests
{
    /// <summary>
    /// A render target that keeps what is drawn on it: the game's own drawables are drawn through,
    /// SFML's sprites, texts and shapes are kept.
    /// </summary>
    internal sealed class RecordingTarget : RenderTarget
    {
        public List<Drawable> Drawn { get; } = new List<Drawable>();

        public void Clear(Color color)
        {
        }

        public void Draw(Drawable drawable)
        {
            Draw(drawable, new RenderStates());
        }

        public void Draw(Drawable drawable, RenderStates states)
        {
            Drawn.Add(drawable);
            if (!(drawable is Transformable))
            {
                drawable.Draw(this, states);
            }
        }
    }
}
