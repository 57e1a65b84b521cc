using System;
using SFML.Graphics;

namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// A heads-up display that reports what the player asks for as a HudMessage.
    /// </summary>
    public interface IHud : Drawable, IUpdatable, IDisposable
    {
        event Action<HudMessage> GeneralNotification;
    }
}
