using System;
using System.IO;
using Puzzler.Behavior;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games.Saving;
using Xunit;

namespace Puzzler.Tests
{
    public class SaveLoadTests : IDisposable
    {
        private readonly PuzzleTable mTable = new PuzzleTable("puzzler-test-save");

        /// <summary>
        /// Saved as PauseGameScene saves, loaded as SinglePlayerScene loads.
        /// </summary>
        [Fact]
        public void ASavedPuzzleLoadsWithItsPlacesPlacedPiecesAndGroups()
        {
            File.Delete(BinaryFileSaveLoadArrange.SaveFileName);
            Assert.False(BinaryFileSaveLoadArrange.Begin().CanUnpack());

            mTable.Frame();
            mTable.DragTo(mTable[2, 2], PuzzleTable.PlaceOf(2, 2) + new Vector2f(15, -10));
            mTable.DragTo(mTable[0, 0], mTable[1, 0].Position + new Vector2f(-190, -8));
            var saved = mTable.Puzzle;
            using var guideTexture = new Texture(mTable.Picture);
            var guide = new Sprite(guideTexture) { Position = new Vector2f(3, 4) };
            BinaryFileSaveLoadArrange.Begin()
                .Save(saved, "puzzle")
                .Save(new SpriteEntitySerializationAdapter { Sprite = guide }, "transparentImage")
                .Pack();

            using (var pack = BinaryFileSaveLoadArrange.Begin())
            {
                Assert.True(pack.CanUnpack());
                using var unpacked = pack
                    .Load<DraggablePuzzle>("puzzle", new object[] { mTable.Window, mTable.Shader })
                    .Load<SpriteEntitySerializationAdapter>("transparentImage").Unpack();
                mTable.Join(unpacked.Get<IDraggablePuzzle>("puzzle"));
                var loadedGuide = unpacked.Get<SpriteEntitySerializationAdapter>("transparentImage").Sprite;
                Assert.Equal(guide.GetGlobalBounds(), loadedGuide.GetGlobalBounds());
            }

            var loaded = mTable.Puzzle.CurrentPuzzle;
            Assert.Equal(3, loaded.Columns);
            Assert.Equal(3, loaded.Rows);
            for (var column = 0; column < 3; column++)
            {
                for (var row = 0; row < 3; row++)
                {
                    Assert.Equal(saved.CurrentPuzzle[column, row].Position.AsTuple(), loaded[column, row].Position.AsTuple());
                }
            }

            saved.Dispose();

            mTable.Frame();
            Assert.False(mTable.Puzzle.IsAbovePiece(new Vector2i(500, 250)));
            Assert.True(mTable.Puzzle.IsAbovePiece(new Vector2i(300, 550)));
            mTable.DragTo(loaded[1, 0], loaded[1, 0].Position + new Vector2f(0, -250));
            Assert.Equal((200f, 250f), loaded[1, 0].Position.AsTuple());
            Assert.Equal((0f, 250f), loaded[0, 0].Position.AsTuple());
        }

        public void Dispose()
        {
            File.Delete(BinaryFileSaveLoadArrange.SaveFileName);
            mTable.Dispose();
        }
    }
}
