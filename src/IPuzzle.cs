using System;
using System.Collections.Generic;

namespace Puzzler
{
    /// <summary>
    /// A 2D puzzle.
    /// </summary>
    public interface IPuzzle : IDisposable, IEnumerable<PuzzlePiece>
    {
        /// <summary>
        /// Gets the <see cref="PuzzlePiece"/> at (<paramref name="x"/>, <paramref name="y"/>).
        /// </summary>
        /// <param name="x">The X index</param>
        /// <param name="y">The Y index</param>
        /// <returns></returns>
        PuzzlePiece this[int x, int y] { get; }
        
        /// <summary>
        /// The amount of horizontal <see cref="PuzzlePiece"/>s 
        /// </summary>
        int Columns { get; }

        /// <summary>
        /// The amount of vertical <see cref="PuzzlePiece"/>s
        /// </summary>
        int Rows { get; }
    }
}
