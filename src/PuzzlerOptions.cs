/*
 * Grid size and view size for puzzle generation; TotalPieces for a 4 by 3 grid is 12.
 */
using SFML.Graphics;
using SFML.System;

namespace Puzzler
{
    public class PuzzlerOptions
    {
        public Vector2f ViewBounds { get; set; }
        public int WidthPieces { get; set; }
        public int HeightPieces { get; set; }
        public int TotalPieces => WidthPieces * HeightPieces;

    }
}
