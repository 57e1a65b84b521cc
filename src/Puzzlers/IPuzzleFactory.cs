using SFML.Graphics;

namespace Puzzler.Puzzlers
{
    /// <summary>
    /// Puzzle factory
    /// </summary>
    public interface IPuzzleFactory
    {
        /// <summary>
        /// Generates a new puzzle
        /// </summary>
        /// <param name="type">The type of puzzle</param>
        /// <param name="image">The source image to build the puzzle from</param>
        /// <param name="options">The puzzler options</param>
        /// <returns></returns>
        Puzzle Generate(PuzzleGeneratorType type, Image image, PuzzlerOptions options);
    }
}
