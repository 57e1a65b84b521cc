using System;
using System.Linq;
using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;
using Puzzler;
using Puzzler.Behavior;
using Puzzler.Serialization;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Saving;

namespace Puzzler.Behavior
{
    /// <summary>
    /// Wraps a puzzle so its pieces can be dragged, snapped to their correct place, grouped and
    /// saved.
    /// </summary>
    public class DraggablePuzzle : IDraggablePuzzle
    {
        /// <summary>
        /// The puzzle to drag.
        /// </summary>
        public IPuzzle CurrentPuzzle => mPuzzle;

        /// <summary>
        /// Signals all pieces of the puzzle are complete
        /// </summary>
        public event Action OnPuzzleComplete;

        /// <summary>
        /// Signals a single piece has been completed.
        /// </summary>
        public event Action<PuzzlePiece> OnPieceComplete;

        /// <summary>
        /// Signals a piece was moved from its position.
        /// </summary>
        public event Action<PuzzlePiece> OnPieceMoved;

        /// <summary>
        /// Signals whether dragging is active for any piece
        /// </summary>
        public bool IsDraggingActive => mDragablePieces.Values.Any(d => d.IsDragging);

        /// <summary>
        /// Creates a new puzzle piece capable of dragging
        /// </summary>
        /// <param name="currentWindow"></param>
        /// <param name="shaderToUse"></param>
        public DraggablePuzzle(RenderWindow currentWindow, Shader shaderToUse)
        {
            // This constructor builds no pieces; DeserializeFrom is expected to fill the puzzle
            // and the shader is kept for it.
            mParentWindow = currentWindow;
            mShaderToUse = shaderToUse;
        }

        /// <summary>
        /// Creates a new dragable puzzle using an existing <paramref name="puzzle"/>.
        /// </summary>
        /// <param name="currentWindow">The window piece is spawning at.</param>
        /// <param name="puzzle">The original puzzle to turn into a dragable puzzle.</param>        
        public DraggablePuzzle(RenderWindow currentWindow, Puzzle puzzle)
        {
            mParentWindow = currentWindow;
            mPuzzle = puzzle;

            int columns = mPuzzle.Columns;
            int rows = mPuzzle.Rows;

            // Columns outer, rows inner; DeserializeFrom relies on this same order to read each
            // piece's saved flag.
            for (int i = 0; i < columns; i++)
            {
                for (int j = 0; j < rows; j++)
                {
                    PuzzlePiece piece = mPuzzle[i, j];

                    // Set a known postion
                    Vector2f correctPosTopLeft = new Vector2f()
                    {
                        X = piece.GlobalLogicalBounds.Width * i - piece.BoundsPosition.X,
                        Y = piece.GlobalLogicalBounds.Height * j - piece.BoundsPosition.Y
                    };

                    FloatRect correctPoint = new FloatRect()
                    {
                        Left = correctPosTopLeft.X,
                        Top = correctPosTopLeft.Y,
                        Width = piece.GlobalLogicalBounds.Width,
                        Height = piece.GlobalLogicalBounds.Height
                    };

                    mIndexToCorrectPosition[piece.Index] = correctPoint;

                    DragablePuzzlePiece dragablePiece = new DragablePuzzlePiece(currentWindow, piece);
                    
                    // Subscribe to drag events for each idividual piece.
                    dragablePiece.OnDragStart += DraggablePieceOnDragStart;
                    dragablePiece.OnDragStop += DraggablePieceOnDragStop;

                    // Keyed by piece index; Add throws on a duplicate index.
                    mDragablePieces.Add(piece.Index, dragablePiece);
                }
            }

            // Counts every piece as unplaced, even ones already in their spot.
            mRemainingPieces = mPuzzle.Rows * mPuzzle.Columns;
        }            

        /// <summary>
        /// Updates the draggable puzzle piece
        /// </summary>
        /// <param name="timeElapsed">Elapsed time</param>
        public void Update(Time timeElapsed)
        {
            // Drag stays off until ResumeDrag is called, so nothing moves before the view
            // controller enables it.
            if (!mIsDragActive)
                return;            

            if (mIsPuzzleComplete)
                return;

            mPuzzle.Update(timeElapsed);
            
            // Highest drawing order first, so the frontmost piece under the mouse gets the first
            // chance to grab.
            IEnumerable<DragablePuzzlePiece> orderedDraggables = mDragablePieces.Values.OrderByDescending(p => p.Dragged.DrawingOrderIndex);
            IEnumerable<DragablePuzzlePiece> frontPieces = orderedDraggables.Where(p => p.IsDragging);
            bool anyFront = false;
            foreach(DragablePuzzlePiece piece in frontPieces)
            {
                anyFront = true;
                piece.Update(timeElapsed);
            }

            // While a piece is being dragged, no other piece is updated, so a second piece cannot
            // be picked up.
            if (anyFront)
                return;

            IEnumerable<DragablePuzzlePiece> backPieces = orderedDraggables.Where(p => !p.IsDragging);            
            foreach(DragablePuzzlePiece piece in backPieces)
            {
                piece.Update(timeElapsed);

                // Stop at the first piece that starts dragging so that only the topmost one under
                // the cursor is taken.
                if (piece.IsDragging)
                    break;
            }            
        }

        /// <summary>
        /// Draws the draggable puzzle piece
        /// </summary>
        /// <param name="target">Rendering target</param>
        /// <param name="states">Graphics states</param>
        public void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mPuzzle, states);
        }

        /// <summary>
        /// Cleans up this draggable puzzle piece.
        /// </summary>
        public void Dispose()
        {
            mPuzzle.Dispose();
            mPuzzle = null;
        }

        /// <summary>
        /// Resumes drag for this dragable puzzle piece.
        /// </summary>
        public void ResumeDrag()
        {
            mIsDragActive = true;
        }

        /// <summary>
        /// Disables drag for this draggable puzzle piece.
        /// </summary>
        public void DisableDrag()
        {            
            mIsDragActive = false;
        }

        /// <summary>
        /// Determines, given <paramref name="location"/>, whether any <see cref="PuzzlePiece"/>s in this <see cref="DraggablePuzzle"/> is at the given location.
        /// </summary>
        /// <param name="location">The location (e.g. mouse click) to check.</param>
        /// <returns>The result of the check.</returns>
        public bool IsAbovePiece(Vector2i location)
        {
            // Pieces already snapped into place have drag disabled, so they do not count as being
            // under the mouse.
            return mDragablePieces.Any(d => d.Value.Dragged != null && 
                                            d.Value.IsDraggingActive &&
                                            d.Value.Dragged.GlobalLogicalBounds.Contains(location.X, location.Y));
        }       

        // Once the player selects a new draggable piece, moves it to the front so that there is a chance to align to an existing piece.
        private void DraggablePieceOnDragStart(DragablePuzzlePiece puzzlePiece)
        {
            BringToFrontPuzzlePiece(mPuzzle, puzzlePiece.Dragged);
        }

        // Once we stop dragging.
        private void DraggablePieceOnDragStop(DragablePuzzlePiece puzzlePieceDragStopped)
        {
            int pieceIndex = puzzlePieceDragStopped.Dragged.Index;
            // Snap tolerance: 20 percent of a piece's size, used both for the correct-spot check
            // and for neighbour joining.
            int percentMargin = 20;
                               
            FloatRect correctPos = mIndexToCorrectPosition[pieceIndex];      
            FloatRect normalized = NormalizeRectangleByPercent(correctPos, percentMargin);

            // Any overlap with the small centred target counts as close enough.
            if (puzzlePieceDragStopped.Dragged.GlobalLogicalBounds.Intersects(normalized))
            {
                puzzlePieceDragStopped.Dragged.Position = new Vector2f(correctPos.Left,
                                                                       correctPos.Top);

                mDragablePieces[pieceIndex].DisableDrag();
                
                // Throws if nobody has subscribed to OnPieceComplete.
                OnPieceComplete(puzzlePieceDragStopped.Dragged);
                --mRemainingPieces;

                // If the piece was in a group, all of the pieces in that group are complete.
                mDragablePieces[pieceIndex].Dragged.IsExtraPoints = false;

                // Every other group member is placed too, since the group's relative layout
                // matches the correct layout.
                foreach(DraggableGroup group in mDraggableGroups)
                {
                    if (!group.Contains(puzzlePieceDragStopped))
                        continue;

                    foreach(DragablePuzzlePiece piece in group)
                    {   
                        if (piece == puzzlePieceDragStopped)
                            continue;
                        
                        FloatRect groupedCorrectPos = mIndexToCorrectPosition[piece.Dragged.Index];

                        piece.Dragged.Position = new Vector2f(groupedCorrectPos.Left,
                                                              groupedCorrectPos.Top);

                        mDragablePieces[piece.Dragged.Index].DisableDrag();
                
                        OnPieceComplete(piece.Dragged);
                        --mRemainingPieces;
                    }
                }
            }
            else
            {
                // Only a piece left loose joins a neighbour: joining moves the dropped piece, which
                // would take a placed piece out of its place.
                AttachPiecesOnDrop(puzzlePieceDragStopped, percentMargin);
            }

            // The count reaches zero only if every piece is counted once; a piece counted twice
            // would make it skip zero.
            if (mRemainingPieces == 0)
            {
                mIsPuzzleComplete = true;
                DisableDrag();
                OnPuzzleComplete();
            }
            else
            {
                OnPieceMoved(puzzlePieceDragStopped.Dragged);
            }
        }

        // Brings the given puzzle to the front in terms of drawing order.
        private void BringToFrontPuzzlePiece(Puzzle puzzle, PuzzlePiece puzzlePiece)
        {
            // Assumes drawing order runs up to Rows * Columns; shifting the others down keeps the
            // values contiguous.
            int maxIndex = puzzle.Rows * puzzle.Columns;
            int currentPieceIndex = puzzlePiece.DrawingOrderIndex;

            // Move down all pieces after the piece we are focusing on.
            foreach (PuzzlePiece other in mPuzzle)
            {
                if (other.DrawingOrderIndex > currentPieceIndex)
                    --other.DrawingOrderIndex;
            }

            // Bring the piece we are focusing to the very front.
            puzzlePiece.DrawingOrderIndex = maxIndex;
        }        

        /// <summary>
        /// Indices run row-major: index = row * Columns + column. With 4 columns, index 5 has left
        /// 4, right 6, up 1, down 9.
        /// </summary>
        private PieceNeighbors CalculateNeightbors(DragablePuzzlePiece piece)
        {
            int pieceIndex = piece.Dragged.Index;

            int left = pieceIndex % mPuzzle.Columns == 0 ? PieceNeighbors.NoNeightbor : pieceIndex - 1;
            int right = (pieceIndex + 1) % mPuzzle.Columns == 0 ? PieceNeighbors.NoNeightbor : pieceIndex + 1;
            int up = pieceIndex < mPuzzle.Columns ? PieceNeighbors.NoNeightbor: pieceIndex - mPuzzle.Columns;
            // True for the last row: with 4 columns and 3 rows, indices above 7 have no piece
            // below.
            int down = pieceIndex > mPuzzle.Columns * mPuzzle.Rows - mPuzzle.Columns - 1 ? PieceNeighbors.NoNeightbor: pieceIndex + mPuzzle.Columns;

            return new PieceNeighbors()
            {
                Down = down,
                Up = up,
                Left = left,
                Right = right
            };
        }

        /// <summary>
        /// Returns the thin strip along the side of piece that faces the dropped piece, or isNone
        /// if piece is not a neighbour of it.
        /// </summary>
        private (FloatRect pos, bool isNone) CalculateCorrectPosition(DragablePuzzlePiece piece, PieceNeighbors neightbors, int percentMargin)
        {
            PuzzlePiece currentPiece = piece.Dragged;
            
            // With a 100 by 80 piece and 20 percent, the strip is 20 wide or 16 tall.
            float marginX = currentPiece.GlobalLogicalBounds.Width / 100f * percentMargin;
            float marginY = currentPiece.GlobalLogicalBounds.Height / 100f * percentMargin;

            bool isNone = false;
            FloatRect rectanglePos = new FloatRect();

            if (currentPiece.Index == neightbors.Left)
            {
                rectanglePos = new FloatRect()
                {
                    Left = currentPiece.GlobalLogicalBounds.X + currentPiece.GlobalLogicalBounds.Width + currentPiece.BoundsPosition.X - marginX,
                    Top = currentPiece.GlobalLogicalBounds.Y,
                    Width = marginX,
                    Height = currentPiece.GlobalLogicalBounds.Height,
                };
            }
            else if (currentPiece.Index == neightbors.Right)
            {
                rectanglePos = new FloatRect()
                {
                    Left = currentPiece.GlobalLogicalBounds.X,
                    Top = currentPiece.GlobalLogicalBounds.Y,
                    Width = marginX,
                    Height = currentPiece.GlobalLogicalBounds.Height,
                };
            }
            else if (currentPiece.Index == neightbors.Down)
            {
                rectanglePos = new FloatRect()
                {
                    Left = currentPiece.GlobalLogicalBounds.X,
                    Top = currentPiece.GlobalLogicalBounds.Y,
                    Width = currentPiece.GlobalLogicalBounds.Width,
                    Height = marginY
                };
            }
            else if (currentPiece.Index == neightbors.Up)
            {
                rectanglePos = new FloatRect()
                {
                    Left = currentPiece.GlobalLogicalBounds.X,
                    Top = currentPiece.GlobalLogicalBounds.Y + currentPiece.GlobalLogicalBounds.Height - marginY,
                    Width = currentPiece.GlobalLogicalBounds.Width,
                    Height = marginY
                };
            }
            else
            {
                isNone = true;                
            }

            return (rectanglePos, isNone);
        }

        /// <summary>
        /// Joins the dropped piece to the first neighbour whose facing strip it overlaps, then
        /// stops.
        /// </summary>
        private void AttachPiecesOnDrop(DragablePuzzlePiece pieceThatDropped, int percentMargin)
        {
            PieceNeighbors neightbors = CalculateNeightbors(pieceThatDropped);

            foreach (var other in mDragablePieces)
            {                                
                if (other.Value == pieceThatDropped)
                    continue;

                var (rectanglePos, isNone) = CalculateCorrectPosition(other.Value, neightbors, percentMargin);

                if (isNone)                
                    continue;                

                if (!pieceThatDropped.Dragged.GlobalLogicalBounds.Intersects(rectanglePos))
                    continue;

                // A neighbour already placed has drag disabled; meeting one ends the search rather
                // than skipping it.
                if (!other.Value.IsDraggingActive)
                    break;

                DraggableGroup currentGroup = FindGroup(pieceThatDropped);
                bool hasCurrentGroup = currentGroup != null;

                // Both are already in one group, so there is nothing to join.
                if(hasCurrentGroup && currentGroup.Contains(other.Value))
                    break;
                
                DraggableGroup otherGroup = FindGroup(other.Value);
                bool hasOtherGroup = otherGroup != null;

                if(!hasCurrentGroup && !hasOtherGroup)
                {
                    DraggableGroup newGroup = new DraggableGroup();
                    newGroup.Add(pieceThatDropped);
                    newGroup.Add(other.Value);
                    mDraggableGroups.Add(newGroup);
                    
                    // The dropped piece moves; the neighbour stays put in each case.
                    AlignPieceTo(other.Value, pieceThatDropped);
                    break;
                }
                else if(!hasCurrentGroup && hasOtherGroup)
                {
                    otherGroup.Add(pieceThatDropped);

                    AlignPieceTo(other.Value, pieceThatDropped);

                    break;
                }
                else if(hasCurrentGroup && !hasOtherGroup)
                {
                    // The dropped piece moves, and the rest of its group is shifted by the same
                    // amount to keep its shape.
                    var (deltaX, deltaY) = AlignPieceTo(other.Value, pieceThatDropped);

                    foreach(DragablePuzzlePiece piece in currentGroup)
                    {
                        if (piece == pieceThatDropped)
                            continue;

                        float posX = piece.Dragged.Position.X + deltaX;
                        float posY = piece.Dragged.Position.Y + deltaY;

                        piece.Dragged.Position = new Vector2f(posX, posY);
                    }

                    currentGroup.Add(other.Value);
                    break;
                }
                else
                {
                    var (deltaX, deltaY) = AlignPieceTo(other.Value, pieceThatDropped);

                    foreach(DragablePuzzlePiece piece in currentGroup)
                    {
                        if (piece == pieceThatDropped)
                            continue;

                        float posX = piece.Dragged.Position.X + deltaX;
                        float posY = piece.Dragged.Position.Y + deltaY;

                        piece.Dragged.Position = new Vector2f(posX, posY);
                    }

                    // The old groups are removed so FindGroup never sees a piece in two listed
                    // groups.
                    var mergedGroup = DraggableGroup.MergeGroups(currentGroup, otherGroup);

                    mDraggableGroups.Remove(currentGroup);
                    mDraggableGroups.Remove(otherGroup);

                    mDraggableGroups.Add(mergedGroup);
                    break;
                }
            }
        }

        // Aligns a piece (pieceToMove) to another piece (staticPiece)
        private (float diffX, float diffY) AlignPieceTo(DragablePuzzlePiece staticPiece, DragablePuzzlePiece pieceToMove)
        {
            PieceNeighbors neightbors = CalculateNeightbors(pieceToMove);

            PuzzlePiece current = staticPiece.Dragged;
            float deltaX = 0f;
            float deltaY = 0f;                        

            bool posLeft = current.Index == neightbors.Left;
            bool posRight = current.Index == neightbors.Right;
            bool posUp = current.Index == neightbors.Up;
            bool posDown = current.Index == neightbors.Down;

            if (posLeft)
            {
                // staticPiece is to the left, so pieceToMove starts one piece width to its right.
                deltaX = current.GlobalLogicalBounds.Width - pieceToMove.Dragged.BoundsPosition.X;
                deltaY = -pieceToMove.Dragged.BoundsPosition.Y;
            }
            else if (posRight)
            {
                deltaX = -pieceToMove.Dragged.GlobalLogicalBounds.Width - pieceToMove.Dragged.BoundsPosition.X;
                deltaY = -pieceToMove.Dragged.BoundsPosition.Y;
            }
            else if (posUp)
            {
                deltaX = -pieceToMove.Dragged.BoundsPosition.X;
                deltaY = current.GlobalLogicalBounds.Height - pieceToMove.Dragged.BoundsPosition.Y;
            }
            else if (posDown)
            {
                deltaX = -pieceToMove.Dragged.BoundsPosition.X;
                deltaY = -(pieceToMove.Dragged.GlobalLogicalBounds.Height + pieceToMove.Dragged.BoundsPosition.Y);
            }
            else
            {
                return (deltaX, deltaY);
            }

            float posX = current.GlobalLogicalBounds.X + deltaX;
            float posY = current.GlobalLogicalBounds.Y + deltaY;

            // Must calculate the position difference as well
            var oldPos = pieceToMove.Dragged.Position;
            pieceToMove.Dragged.Position = new Vector2f(posX, posY);
                        
            // The move is returned so the caller can shift the rest of the dropped piece's group
            // by the same amount.
            float diffX = posX - oldPos.X;
            float diffY = posY - oldPos.Y;                       

            return (diffX, diffY);
        }

        // Finds a group containing the given piece
        private DraggableGroup FindGroup(DragablePuzzlePiece piece)
        {
            foreach(DraggableGroup group in mDraggableGroups)
            {
                if (group.Contains(piece))
                    return group;
            }

            return null;
        }

        // Normalizes a given pos by percent
        private FloatRect NormalizeRectangleByPercent(FloatRect correctPos, int percentMargin)
        {
            // The target keeps only the given percent of the size, centred. A 100 by 80 cell at
            // (0,0) with 20 gives a 20 by 16 rectangle at (40,32).
            float marginX = correctPos.Width * percentMargin / 100f;
            float marginY = correctPos.Height * percentMargin / 100f;

            // To center the normalized rectangle we offset it by half of the remaining size.
            float posX = correctPos.Left + ((correctPos.Width - marginX) / 2);
            float posY = correctPos.Top + ((correctPos.Height - marginY) / 2);

            return new FloatRect(posX, posY, marginX, marginY);
        }       

        #region Serlization
        /// <summary>
        /// Layout: puzzle data, one bool per piece in dictionary order, Int32 group count, then
        /// each group.
        /// </summary>
        public void SerializeInto(System.IO.Stream stream)
        {
            // We use the standard PuzzleSerialzer model to encode the puzzle. We then follow the same approach
            // for this draggable puzzle piece as well.
            mPuzzle.SerializeInto(stream);

            // Write down each piece's dragging state
            System.IO.BinaryWriter writer = new System.IO.BinaryWriter(stream);
            foreach(var pair in mDragablePieces)
                writer.Write(pair.Value.IsDraggingActive);
            
            // Write down the amount of groups this puzzle piece has            
            int groupCount = mDraggableGroups.Count;
            writer.Write(groupCount);

            // Save each individual group of pieces dragged together
            var serializedDraggableGroups = mDraggableGroups.Select(g => new DraggableGroupSerialized() { Group = g });
            foreach(var serializedGroup in serializedDraggableGroups)
                serializedGroup.SerializeInto(stream);
        }

        /// <summary>
        /// Must read in the exact order SerializeInto wrote; a mismatch shifts every later value.
        /// </summary>
        public void DeserializeFrom(System.IO.Stream stream)
        {
            // Create a blank puzzle
            mPuzzle = new Puzzle(mShaderToUse);

            // Deserialize the underlying puzzle
            mPuzzle.DeserializeFrom(stream);

            // Fake the logic of how we create positions when we create a new puzzle.
            int columns = mPuzzle.Columns;
            int rows = mPuzzle.Rows;

            System.IO.BinaryReader reader = new System.IO.BinaryReader(stream);

            int placedCount = 0;

            // Same column then row order as the constructor, so each saved drag flag lines up with
            // its piece.
            for (int i = 0; i < columns; i++)
            {
                for (int j = 0; j < rows; j++)
                {
                    PuzzlePiece piece = mPuzzle[i, j];

                    // Set a known postion
                    Vector2f correctPosTopLeft = new Vector2f()
                    {
                        X = piece.GlobalLogicalBounds.Width * i - piece.BoundsPosition.X,
                        Y = piece.GlobalLogicalBounds.Height * j - piece.BoundsPosition.Y
                    };

                    FloatRect correctPoint = new FloatRect()
                    {
                        Left = correctPosTopLeft.X,
                        Top = correctPosTopLeft.Y,
                        Width = piece.GlobalLogicalBounds.Width,
                        Height = piece.GlobalLogicalBounds.Height
                    };

                    mIndexToCorrectPosition[piece.Index] = correctPoint;

                    // Read if the piece was dragging activated
                    bool dragActive = reader.ReadBoolean();

                    DragablePuzzlePiece dragablePiece = new DragablePuzzlePiece(mParentWindow, piece);
                    dragablePiece.IsDraggingActive = dragActive;

                    if(!dragActive) placedCount++;

                    // Subscribe to drag events for each idividual piece.
                    dragablePiece.OnDragStart += DraggablePieceOnDragStart;
                    dragablePiece.OnDragStop += DraggablePieceOnDragStop;

                    mDragablePieces.Add(piece.Index, dragablePiece);
                }
            }            

            // A piece saved with drag disabled was already placed, so it is not counted as
            // remaining.
            mRemainingPieces = mPuzzle.Rows * mPuzzle.Columns - placedCount;

            // Deserialize groups
            int totalGroups = reader.ReadInt32();
            for(int i = 0; i < totalGroups; i++)
            {            
                // Groups are read after all pieces exist because they refer to pieces by index.
                DraggableGroupDeserialized deserialized = new DraggableGroupDeserialized() { Draggables = mDragablePieces.Values };
                deserialized.DeserializeFrom(stream); 
                mDraggableGroups.Add(deserialized.Result);
            }
        }                          
        #endregion        

        /// <summary>
        /// Describes the neighbor of a puzzle piece.
        /// </summary>
        private class PieceNeighbors
        {
            /// <summary>
            /// Represents ANY piece that does not have a neighbor in that direction.
            /// </summary>
            public const int NoNeightbor = -1;

            /// <summary>
            /// Gets/sets the neighbor on the right
            /// </summary>
            public int Right { get; set; }

            /// <summary>
            /// Gets/sets the neighbor on the left
            /// </summary>
            public int Left { get; set; }

            /// <summary>
            /// Gets/sets the neighbor below
            /// </summary>
            public int Down { get; set; }

            /// <summary>
            /// Gets/sets the neighbor above
            /// </summary>
            public int Up { get; set; }
        }       

        // The game's window.
        readonly RenderWindow mParentWindow;

        // The shader to use.
        readonly Shader mShaderToUse;

        // The puzle being draggable by the user.
        Puzzle mPuzzle;

        // References to puzzle piece dragging behaviors.
        readonly IDictionary<int, DragablePuzzlePiece> mDragablePieces = new Dictionary<int, DragablePuzzlePiece>();

        // Describes whether dragging is possible or not.
        bool mIsDragActive;

        // List of groups of pieces dragged together as one custom made group.
        readonly IList<DraggableGroup> mDraggableGroups = new List<DraggableGroup>();

        // Describes where each piece would end up if placed correctly.
        readonly IDictionary<int, FloatRect> mIndexToCorrectPosition = new Dictionary<int, FloatRect>();

        // Describes the amount of remaining pieces. If zero, the game is complete.
        int mRemainingPieces = 0;

        // Describes whether the puzzle has been completed or not.
        bool mIsPuzzleComplete = false;
    }
}
