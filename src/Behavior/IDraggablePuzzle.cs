using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Saving;

namespace Puzzler.Behavior
{
    /// <summary>
    /// A <see cref="DraggablePuzzle"/>d interface.
    /// <see cref="IUpdatable"/>, 
    /// <see cref="IPuzzleBehavior"/>, 
    /// <see cref="SFML.Graphics.Drawable"/>, 
    /// <see cref="IEntitySerialization"/>, 
    /// <see cref="IEntitySerialized"/> and 
    /// <see cref="IEntityDeserialized"/>
    /// </summary>
    public interface IDraggablePuzzle : 
        IPuzzleBehavior, 
        IUpdatable,
        SFML.Graphics.Drawable,
        System.IDisposable,
        IEntitySerialization,
        IEntitySerialized,
        IEntityDeserialized
    {
        /// <summary>
        /// Returns whether you can drag the puzzle.
        /// </summary>
        bool IsDraggingActive { get; }

        /// <summary>
        /// The puzzle to drag.
        /// </summary>
        IPuzzle CurrentPuzzle { get; }

        /// <summary>
        /// Disables the ability to drag the puzzle.
        /// </summary>
        void DisableDrag();

        /// <summary>
        /// Resumes the ability to drag the puzzle.
        /// </summary>
        void ResumeDrag();
    }
}
