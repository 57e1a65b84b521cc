/*
 * Turns a PuzzlePiece into something the mouse can drag by polling the left button and cursor once
 * per Update call, not through window events. A drag starts when the button goes down inside the
 * piece's logical bounds. While the button stays down, the piece follows the cursor by each
 * frame's movement, and releasing it ends the drag. Each transition raises an event and toggles
 * the piece's outline, and the last cursor position is kept between calls.
 */
using System;
using Puzzler.Behavior;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;

namespace Puzzler
{
    public class DragablePuzzlePiece : IDragable<DragablePuzzlePiece>
    {
        private readonly RenderWindow mCurrentWindow;
        private Vector2f mPreviousMousePos;

        public DragablePuzzlePiece(RenderWindow currentWindow, PuzzlePiece piece)
        {
            Dragged = piece;
            mCurrentWindow = currentWindow;
            IsDraggingActive = true;
        }

        public PuzzlePiece Dragged { get; }

        public bool IsDragging { get; private set; }

        public bool IsDraggingActive { get; set; }

        public int Index => Dragged.Index;


        public event Action<DragablePuzzlePiece> OnDragStart;
        public event Action<DragablePuzzlePiece, Vector2f> OnDragging;
        public event Action<DragablePuzzlePiece> OnDragStop;

        public void ActivateDrag() => IsDraggingActive = true;
        public void DisableDrag()
        {
            IsDragging = false;
            IsDraggingActive = false;
        }

        public void Dispose()
        {
        }

        public void Update(Time timeElapsed)
        {
            if (!IsDraggingActive)
                return;

            var relativeMousePosition = Mouse.GetPosition(mCurrentWindow);
            // Window pixels are mapped through the current view to world coordinates, the space
            // the piece's position and bounds live in.
            var mapedMouse = mCurrentWindow.MapPixelToCoords(relativeMousePosition);

            if (IsDragging)
            {
                if (!Mouse.IsButtonPressed(Mouse.Button.Left))
                {
                    IsDragging = false;
                    Dragged.ShouldOutline = false;
                    OnDragStop?.Invoke(this);
                    return;
                }

                // The delta is previous minus current, so subtracting it moves the piece with the
                // cursor. Going from (100,100) to (110,95) gives a delta of (-10,5), and the piece
                // moves by (+10,-5).
                var distanceDelta = mPreviousMousePos - mapedMouse;
                var newX = Dragged.Position.X - distanceDelta.X;
                var newY = Dragged.Position.Y - distanceDelta.Y;
                Dragged.Position = new Vector2f(newX, newY);

                OnDragging?.Invoke(this, distanceDelta);
            }
            else
            {
                // GlobalLogicalBounds is refreshed in PuzzlePiece.Draw, so this hit test uses the
                // position from the last drawn frame.
                var containsPoint = Dragged.GlobalLogicalBounds.Contains(mapedMouse.X, mapedMouse.Y);
                if (!IsDragging && containsPoint && Mouse.IsButtonPressed(Mouse.Button.Left))
                {
                    IsDragging = true;
                    Dragged.ShouldOutline = true;
                    OnDragStart?.Invoke(this);
                }
            }

            // Stored on every active frame, including the one that starts a drag, so the first
            // movement is measured from the press position.
            mPreviousMousePos = mapedMouse;
        }

        public override int GetHashCode()
        {
            return Dragged.Index;
        }
    }
}
