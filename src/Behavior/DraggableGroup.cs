using System.Linq;
using System.Collections;
using System.Collections.Generic;
using SFML.System;

namespace Puzzler.Behavior
{
    /// <summary>
    /// Drags together a group of pieces
    /// </summary>    
    public class DraggableGroup : IDraggableGroup<DragablePuzzlePiece>
    {
        /// <summary>
        /// Cleans up the group
        /// </summary>
        public void Dispose() => Clear();

        /// <summary>
        /// Gets the enumerator
        /// </summary>
        /// <returns>An enumerator to iterate each <see cref="DragablePuzzlePiece"/> in the group</returns>
        public IEnumerator<DragablePuzzlePiece> GetEnumerator() => mGroup.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => mGroup.GetEnumerator();

        /// <summary>
        /// Adds a <see cref="DragablePuzzlePiece"/> to the group with <paramref name="draggable"/> task
        /// </summary>
        /// <param name="draggable">The dragable</param>
        public void Add(DragablePuzzlePiece draggable)
        {
            // The piece's own OnDragging now moves every other member, so a piece added to two
            // groups would be moved twice per drag step.
            mGroup.Add(draggable);
            // Only Clear or MergeGroups unhooks this handler; dropping the group without them
            // leaves it subscribed.
            draggable.OnDragging += PieceDragging;
        }

        /// <summary>
        /// Resets the group, allowing us to use it again
        /// </summary>
        public void Clear()
        {
            // Unhook before emptying the list, otherwise the pieces would keep moving a group that
            // no longer holds them.
            foreach(DragablePuzzlePiece d in mGroup)
                d.OnDragging -= PieceDragging;

            mGroup.Clear();
        }

        /// <summary>
        /// Merges two groups into a new one
        /// </summary>
        /// <param name="groupA">The first group</param>
        /// <param name="groupB">The second group</param>
        /// <returns>A new group containing pieces from <paramref name="groupA"/> and <paramref name="groupB"/></returns>
        public static DraggableGroup MergeGroups(DraggableGroup groupA, DraggableGroup groupB)
        {
            // The merged group subscribes afresh through Add, and the old groups' handlers are
            // unhooked below.
            DraggableGroup merged = new DraggableGroup();
            // Add all of groupA
            foreach(DragablePuzzlePiece piece in groupA)
            {
                // Unhooked here but groupA itself is not cleared, so its list still names these
                // pieces.
                piece.OnDragging -= groupA.PieceDragging;

                // Guards against a piece present in both groups being added, and hooked, twice.
                if (!merged.mGroup.Any(p => p.GetHashCode() == piece.GetHashCode()))
                    merged.Add(piece);
            }

            // Add all of groupB
            foreach(DragablePuzzlePiece piece in groupB)
            {
                piece.OnDragging -= groupB.PieceDragging;

                if (!merged.mGroup.Any(p => p.GetHashCode() == piece.GetHashCode()))
                    merged.Add(piece);
            }

            return merged;
        }

        /// <summary>
        /// deltaPos is subtracted, so it is taken as old position minus new; the dragged piece is
        /// skipped because it moves itself.
        /// </summary>
        private void PieceDragging(DragablePuzzlePiece originalDragged, Vector2f deltaPos)
        {
            foreach(DragablePuzzlePiece piece in mGroup)
            {
                if (originalDragged == piece)
                    continue;

                float x = piece.Dragged.Position.X - deltaPos.X;
                float y = piece.Dragged.Position.Y - deltaPos.Y;

                piece.Dragged.Position = new Vector2f(x, y);
            }
        }

        /// <summary>
        /// Order is insertion order, which is also the order written when saving.
        /// </summary>
        readonly IList<DragablePuzzlePiece> mGroup = new List<DragablePuzzlePiece>();
    }
}
