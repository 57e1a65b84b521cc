/*
 * Exercises dragging, snapping and joining on a PuzzleTable, a 3 x 3 test table created for each
 * test instance, whose PlaceOf gives a piece's solved position. Each test runs one Frame first,
 * then moves pieces with DragTo. It reads piece positions, the Placed list and the Completions
 * count, and Dispose releases the table.
 */
using System;
using System.Linq;
using SFML.System;
using Xunit;

namespace Puzzler.Tests
{
    public class PlayTests : IDisposable
    {
        private readonly PuzzleTable mTable = new PuzzleTable("puzzler-test-play");

        [Fact]
        public void EveryPieceDroppedNearItsPlaceSnapsAndThePuzzleCompletesOnce()
        {
            mTable.Frame();
            for (var row = 0; row < 3; row++)
            {
                for (var column = 0; column < 3; column++)
                {
                    // Each piece is dropped 15 right and 10 up from its place and must land
                    // exactly on it.
                    mTable.DragTo(mTable[column, row], PuzzleTable.PlaceOf(column, row) + new Vector2f(15, -10));
                    Assert.Equal(PuzzleTable.PlaceOf(column, row).AsTuple(), mTable[column, row].Position.AsTuple());
                }
            }

            // All nine pieces are placed, and completion is counted once rather than once per
            // drop.
            Assert.Equal(9, mTable.Placed.Distinct().Count());
            Assert.Equal(1, mTable.Completions);
        }

        [Fact]
        public void ADropSnapsOnlyWhenThePieceOverlapsTheCentredFifthOfItsPlace()
        {
            mTable.Frame();
            var piece = mTable[1, 0];
            var place = PuzzleTable.PlaceOf(1, 0);

            // An offset of (150, 80) is too far: the piece stays where it was dropped and nothing
            // is placed, while (110, 55) below snaps exactly onto the place.
            mTable.DragTo(piece, place + new Vector2f(150, 80));
            Assert.Equal((place + new Vector2f(150, 80)).AsTuple(), piece.Position.AsTuple());
            Assert.Empty(mTable.Placed);

            mTable.DragTo(piece, place + new Vector2f(110, 55));
            Assert.Equal(place.AsTuple(), piece.Position.AsTuple());
            Assert.Equal(new[] { piece }, mTable.Placed);
        }

        [Fact]
        public void APieceDroppedBesideItsRightNeighbourJoinsItAndTheyMoveTogether()
        {
            mTable.Frame();
            var left = mTable[0, 0];
            var right = mTable[1, 0];

            // The left piece is dropped 190 left and 8 up from its neighbour, and joining corrects
            // it to exactly 200 to the left at the same height.
            mTable.DragTo(left, right.Position + new Vector2f(-190, -8));
            Assert.Equal((right.Position - new Vector2f(200, 0)).AsTuple(), left.Position.AsTuple());

            // Dragging the right piece 250 up carries the joined left piece by the same amount,
            // keeping the 200 gap: (200, 250) and (0, 250).
            mTable.DragTo(right, right.Position + new Vector2f(0, -250));
            Assert.Equal((200f, 250f), right.Position.AsTuple());
            Assert.Equal((0f, 250f), left.Position.AsTuple());
        }

        [Fact]
        public void APieceSnappedBesideALooseNeighbourStaysInItsPlace()
        {
            mTable.Frame();
            // Seventy pixels below its place is too far, so piece [1, 0] stays loose.
            mTable.DragTo(mTable[1, 0], PuzzleTable.PlaceOf(1, 0) + new Vector2f(0, 70));
            Assert.Empty(mTable.Placed);

            mTable.DragTo(mTable[0, 0], PuzzleTable.PlaceOf(0, 0) + new Vector2f(10, 10));

            // Piece [0, 0] snaps to its own place and is neither joined to nor moved by the loose
            // neighbour.
            Assert.Equal(new[] { mTable[0, 0] }, mTable.Placed);
            Assert.Equal(PuzzleTable.PlaceOf(0, 0).AsTuple(), mTable[0, 0].Position.AsTuple());
        }

        public void Dispose()
        {
            mTable.Dispose();
        }
    }
}
