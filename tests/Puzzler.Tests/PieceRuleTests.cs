/*
 * Checks rules of generated jigsaw pieces without going through the scenes. Puzzles are built
 * directly by PuzzlerFactory from a solid red image of 100 pixels per piece. One test checks the
 * edge shapes, and the other checks that the location hint reaches every piece. The shader loaded
 * in the constructor is handed to every generated puzzle, and the fixture disposes it along with
 * the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Puzzler.Graphics;
using Puzzler.Puzzlers;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using Xunit;

namespace Puzzler.Tests
{
    public class PieceRuleTests : IDisposable
    {
        private readonly RenderWindow mWindow = new RenderWindow(new VideoMode(500, 300), "puzzler-test-rules", Styles.None);
        private readonly FileGameResources mResources = new FileGameResources("Resources");
        private readonly Shader mShader;

        public PieceRuleTests()
        {
            // The shader is loaded once per test instance because Generate passes it to the
            // factory.
            mShader = mResources.GetShader("vertex.vert", "glowFrag.frag");
        }

        [Fact]
        public void JigsawInnerEdgesInterlockAndBordersAreFlat()
        {
            // The puzzle is 4 columns by 3 rows, and the indexer takes column first, then row.
            var puzzle = Generate(4, 3);

            for (var x = 0; x < 4; x++)
            {
                for (var y = 0; y < 3; y++)
                {
                    var piece = (JigsawPiece)puzzle[x, y];
                    // Comparing booleans checks both directions: a flat left edge must appear on
                    // the first column and only there, so an inner piece with a flat left fails
                    // too.
                    Assert.Equal(x == 0, piece.Left == JigsawType.Flat);
                    Assert.Equal(y == 0, piece.Up == JigsawType.Flat);
                    // Column 3 is the last of four and has no right neighbour, so its right edge
                    // must be flat.
                    if (x < 3)
                    {
                        AssertInterlock(piece.Right, ((JigsawPiece)puzzle[x + 1, y]).Left);
                    }
                    else
                    {
                        Assert.Equal(JigsawType.Flat, piece.Right);
                    }

                    if (y < 2)
                    {
                        AssertInterlock(piece.Down, ((JigsawPiece)puzzle[x, y + 1]).Up);
                    }
                    else
                    {
                        Assert.Equal(JigsawType.Flat, piece.Down);
                    }
                }
            }
        }

        /// <summary>
        /// Each activation hints a random piece; over many, every piece of a 5 x 2 puzzle is hinted.
        /// </summary>
        [Fact]
        public void HintOnANonSquarePuzzleComesToEveryPiece()
        {
            var puzzle = Generate(5, 2);
            var first = puzzle[0, 0];
            var hint = new HintingLocationSprite(puzzle, new Vector2f(),
                new Vector2f(first.Width * first.Scale.X, first.Height * first.Scale.Y), 5);
            var hinted = new HashSet<Vector2f>();

            // 300 activations over 10 pieces make it very unlikely that a piece is missed by
            // chance.
            for (var activation = 0; activation < 300; activation++)
            {
                hint.IsActive = true;
                // Each update advances 4 seconds, and the hint is drawn every frame as in the
                // game, for at most 10 frames or until it turns itself off.
                for (var frame = 0; frame < 10 && hint.IsActive; frame++)
                {
                    hint.Update(Time.FromSeconds(4));
                    mWindow.Draw(hint);
                }

                // The hint must finish by itself within the 40 simulated seconds allowed.
                Assert.False(hint.IsActive);
                // The position where the hint ended identifies a piece, so 5 x 2 = 10 distinct
                // positions mean every piece was hinted.
                hinted.Add(hint.Position);
            }

            Assert.Equal(10, hinted.Count);
        }

        public void Dispose()
        {
            mShader.Dispose();
            mWindow.Close();
            mWindow.Dispose();
        }

        private static void AssertInterlock(JigsawType side, JigsawType neighbourSide)
        {
            // An interlocking pair is one In and one Out in either order, so Flat or two equal
            // shapes fail.
            Assert.Contains((side, neighbourSide), new[] { (JigsawType.In, JigsawType.Out), (JigsawType.Out, JigsawType.In) });
        }

        private Puzzle Generate(int columns, int rows)
        {
            // ViewBounds is set to the 500 x 300 window size.
            var options = new PuzzlerOptions { WidthPieces = columns, HeightPieces = rows, ViewBounds = new Vector2f(500, 300) };
            // The image is 100 pixels per piece; for example, 4 x 3 pieces come from a 400 x 300
            // image.
            return new PuzzlerFactory(mResources, mShader)
                .Generate(PuzzleGeneratorType.Jigsaw, new Image(100 * (uint)columns, 100 * (uint)rows, Color.Red), options);
        }
    }
}
