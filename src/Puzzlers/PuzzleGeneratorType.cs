/*
 * Selects which puzzle IPuzzleFactory.Generate builds; Cubic is the zero default.
 */
namespace Puzzler.Puzzlers
{
    public enum PuzzleGeneratorType
    {
        Cubic,
        Jigsaw
    }
}
