using System;

namespace Puzzler.Behavior
{
    /// <summary>
    /// Describes an object that behaves like a player
    /// </summary>
    public interface IPlayer : SimplyCode.SFML.Games.IUpdatable
    {
        /// <summary>
        /// On a piece drag
        /// </summary>
        event Action<DragablePuzzlePiece> OnPieceDrag;

        /// <summary>
        /// On a piece release
        /// </summary>
        event Action<DragablePuzzlePiece> OnPieceRelease;

        /// <summary>
        /// Tell the player the puzzle is complete
        /// </summary>
        void NotifyPuzzleComplete();
    }
}
