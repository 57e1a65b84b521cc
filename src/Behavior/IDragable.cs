using System;
using SFML.System;

namespace Puzzler.Behavior
{
    /// <summary>
    /// Describes a behavior that is dragable, such as an element of a puzzle. Detects dragging and hovering behaviors.
    /// </summary>
    public interface IDragable<T> : SimplyCode.SFML.Games.IUpdatable, IDisposable
    {
        /// <summary>
        /// The index for the piece.
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Notifies the given draggable has been selected and dragging has started.
        /// </summary>
        event Action<T> OnDragStart;

        /// <summary>
        /// Notifies the selected draggable is currently being dragged and it is moving. The difference in position is passed as an argument.
        /// </summary>
        event Action<T, Vector2f> OnDragging;

        /// <summary>
        /// Notifies the draggable has been deselected and dragging has stopped.
        /// </summary>
        event Action<T> OnDragStop;

        /// <summary>
        /// Returns whether dragging is active.
        /// </summary>
        bool IsDraggingActive { get; }

        /// <summary>
        /// Returns whether this draggable is being dragged.
        /// </summary>
        bool IsDragging { get; }

        /// <summary>
        /// Disables drag for this class.
        /// </summary>
        /// <remarks>Implementing methods should not use reference to <see cref="IsDragging"/>. It should use an intermediary property.</remarks>
        void DisableDrag();

        /// <summary>
        /// Activates drag for this class.
        /// </summary>
        /// <remarks>Implementing methods should not use reference to <see cref="IsDragging"/>. It should use an intermediary property.</remarks>
        void ActivateDrag();
    }
}
