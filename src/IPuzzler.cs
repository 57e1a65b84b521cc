using SFML.Graphics;

namespace Puzzler
{
    /// <summary>
    /// A Puzzler parser.
    /// </summary>
    public interface IPuzzler
    {
        /// <summary>
        /// Generates a puzzle given an <paramref name="image"/>.
        /// </summary>
        /// <param name="image">The original image</param>
        /// <param name="options">The puzzler options</param>
        /// <returns></returns>
        Puzzle GeneratePuzzle(Image image, PuzzlerOptions options);
    }
}
