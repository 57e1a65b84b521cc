/*
 * IPlayer for the local user whose members all do nothing; its drag and release events are never
 * raised here.
 */
using System;
using Puzzler.Behavior;

namespace Puzzler
{
    public class LocalPlayer : IPlayer
    {

        public void NotifyPuzzleComplete()
        {
            
        }

        public event Action<DragablePuzzlePiece> OnPieceDrag;
        public event Action<DragablePuzzlePiece> OnPieceRelease;

        public void Update(SFML.System.Time timeElapsed)
        {
          
        }
    }
}
