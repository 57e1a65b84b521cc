using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;

namespace Puzzler.Behavior
{
    /// <summary>
    /// The view controller for dragables.
    /// </summary>
    public class DraggableViewController : IViewController
    {
        /// <summary>
        /// Describes whether the view is controllable (e.g. draggable).
        /// </summary>
        public bool ViewDraggable { get; set; }

        /// <summary>
        /// Creates a new dragable view controller.
        /// </summary>
        /// <param name="window">The game's window.</param>
        /// <param name="currentDragablePuzzle">The current dragable puzzle.</param>
        public DraggableViewController(RenderWindow window, IDraggablePuzzle currentDragablePuzzle)
        {
            // View panning is allowed from the start; puzzle drag is enabled on the first Update
            // with the button up.
            ViewDraggable = true;

            mWindow = window;
            mWindow.MouseWheelScrolled += UpdateZoom;
            mOriginalViewSize = window.Size;
            mCurrentPuzzle = currentDragablePuzzle;
        }

        /// <summary>
        /// Updates the controller with the give time elapsed.
        /// </summary>
        /// <param name="timeElapsed">The time elapsed.</param>
        public void Update(Time timeElapsed)
        {
            if (ViewDraggable)
            {
                StartDragging();
                StopDragging();
            }

            // Calculate and move potential movement.
            View view = mWindow.GetView();
            // The size is reset each frame so Zoom applies the absolute factor rather than
            // compounding it.
            view.Size = new Vector2f(mOriginalViewSize.X, mOriginalViewSize.Y);            

            if (mIsDragging)
            {
                // Moving opposite to the mouse makes the content follow the cursor; a screen pixel
                // spans mZoomFactor view units.
                Vector2i delta = mLastMousePos - Mouse.GetPosition(mWindow);
                view.Move(new Vector2f(delta.X * mZoomFactor, delta.Y * mZoomFactor));
            }

            view.Zoom(mZoomFactor);

            // Commit back to the view.
            mWindow.SetView(view);

            // Dispatching here raises MouseWheelScrolled, so zoom changes take effect on the next
            // frame.
            mWindow.DispatchEvents();
            // Stored after dispatch so the next frame's pan delta covers one frame of motion.
            mLastMousePos = Mouse.GetPosition(mWindow);            
        }

        /// <summary>
        /// Pauses the controller and cleans up removable SFML references.
        /// </summary>
        public void Dispose()
        {
            if (mWindow != null)
                mWindow.MouseWheelScrolled -= UpdateZoom;
        }

        /// <summary>
        /// Resets this controller.
        /// </summary>
        public void Reset()
        {
            mZoomFactor = 1f;
            mIsDragging = false;

            View view = mWindow.GetView();
            view.Size = new Vector2f(mOriginalViewSize.X, mOriginalViewSize.Y);
            view.Center = new Vector2f(mOriginalViewSize.X / 2, mOriginalViewSize.Y / 2);
            view.Move(new Vector2f(0, 0));
            view.Zoom(1f);

            // Commit back to the view.
            mWindow.SetView(view);            
            mWindow.DispatchEvents();
        }

        // Starts dragging for the controller
        private void StartDragging()
        {
            // Pieces lie in view coordinates, so the mouse is mapped into the view first.
            Vector2f mousePos = mWindow.MapPixelToCoords(Mouse.GetPosition(mWindow));
            // A press over a draggable piece belongs to the piece, not the view.
            if (mCurrentPuzzle.IsAbovePiece(new Vector2i((int)mousePos.X, (int)mousePos.Y)))
                return;

            if (mCurrentPuzzle.IsDraggingActive)
                return;

            if (Mouse.IsButtonPressed(Mouse.Button.Left) == false)
                return;

            // Piece drag is switched off while panning so the same press cannot also grab a piece.
            mCurrentPuzzle.DisableDrag();
            mIsDragging = true;
        }

        // Stops dragging
        private void StopDragging()
        {
            // As soon as the button is up, piece drag is turned back on; this runs every frame.
            if (Mouse.IsButtonPressed(Mouse.Button.Left))
                return;

            mCurrentPuzzle.ResumeDrag();
            mIsDragging = false;
        }

        // Updates the zoom for the view.
        private void UpdateZoom(object sender, MouseWheelScrollEventArgs e)
        {
            // Each wheel notch changes the factor by 0.1; a factor above 1 shows more of the
            // scene.
            mZoomFactor += mZoomValue * e.Delta;

            // Clamped to the range 0.1 to 5.
            if (mZoomFactor > mMaxZoom)
            {
                mZoomFactor = mMaxZoom;
                return;
            }

            if (mZoomFactor < mMinZoom)
            {
                mZoomFactor = mMinZoom;
                return;
            }
        }

        readonly RenderWindow mWindow;
        readonly Vector2u mOriginalViewSize;
        readonly IDraggablePuzzle mCurrentPuzzle;

        bool mIsDragging = false;
        Vector2i mLastMousePos;
        float mZoomFactor = 1f;
        readonly float mMaxZoom = 5f;
        readonly float mMinZoom = 0.1f;
        readonly float mZoomValue = 0.1f;
    }
}
