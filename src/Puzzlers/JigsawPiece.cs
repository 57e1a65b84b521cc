namespace Puzzler.Puzzlers
{
    /// <summary>
    /// The individual pieces of a jigsaw puzzle, with a type on each of its four sides
    /// </summary>
    public class JigsawPiece : PuzzlePiece
    {
        /// <summary>
        /// Each side's type says how that edge is shaped for fitting against the neighbouring
        /// piece.
        /// </summary>
        public JigsawType Up { get; set; }

        public JigsawType Down { get; set; }

        public JigsawType Left { get; set; }

        public JigsawType Right { get; set; }
    }
}
