using System;
using SFML.System;

namespace Puzzler.Behavior
{
    /// <summary>
    /// Events a puzzle raises as pieces are placed or moved, and a hit test for the mouse.
    /// </summary>
    public interface IPuzzleBehavior
    {
        /// <summary>
        /// Notifies that a single piece is complete.
        /// </summary>
        event Action<PuzzlePiece> OnPieceComplete;

        /// <summary>
        /// Notifies a piece has been moved.
        /// </summary>        
        event Action<PuzzlePiece> OnPieceMoved;

        /// <summary>
        /// Notifies that the puzzle is complete (all pieces correct).
        /// </summary>
        event Action OnPuzzleComplete;

        /// <summary>
        /// Determines whether this puzzle has a piece located at a given location.
        /// </summary>
        /// <param name="location">The location to check.</param>
        /// <returns>The result of the check.</returns>
        bool IsAbovePiece(Vector2i location);
    }
}
