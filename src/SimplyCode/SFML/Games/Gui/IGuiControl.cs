using System;
using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// A control placed on the screen that is drawn and updated each frame.
    /// </summary>
    public interface IGuiControl : Drawable, IUpdatable, IDisposable
    {
        Vector2f Position { get; set; }
        FloatRect Bounds { get; }
        bool Enabled { get; set; }
    }
}
