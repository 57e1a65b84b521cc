/*
 * Picks the puzzle generator by type: Cubic goes to CubicPuzzler and any other value to
 * JigsawPuzzler. Both are built once with the shared picked-piece shader and reused for every
 * call.
 */
using SFML.Graphics;
using SimplyCode.SFML.Games;

namespace Puzzler.Puzzlers
{
    public class PuzzlerFactory : IPuzzleFactory
    {
        private readonly CubicPuzzler mCubicGenerator;
        private readonly JigsawPuzzler mJigsawGenerator;

        public PuzzlerFactory(IGameResources resources, Shader pickedPieceShader)
        {
            mJigsawGenerator = new JigsawPuzzler(resources, pickedPieceShader);
            mCubicGenerator = new CubicPuzzler(pickedPieceShader);
        }

        public Puzzle Generate(PuzzleGeneratorType type, Image image, PuzzlerOptions options)
        {
            if (type == PuzzleGeneratorType.Cubic)
            {
                return mCubicGenerator.GeneratePuzzle(image, options);
            }

            // The jigsaw generator keeps its side masks between calls and disposes the given image
            // when more than 999 pieces are requested.
            return mJigsawGenerator.GeneratePuzzle(image, options);
        }
    }
}
