using System;

namespace Puzzler.Behavior
{
    /// <summary>
    /// Controls the view of the program and systems applied to the view (e.g. drag, zoom, pan).
    /// </summary>
    public interface IViewController : SimplyCode.SFML.Games.IUpdatable, IDisposable
    {
        /// <summary>
        /// Determines whether the view is controllable (e.g. draggable).
        /// </summary>
        bool ViewDraggable { get; set; }

        /// <summary>
        /// Resets the view to its original settings
        /// </summary>
        void Reset();
    }
}
