using System;
using System.Collections.Generic;
using Puzzler.Behavior;
using Puzzler.Puzzlers;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;

namespace Puzzler.Tests
{
    /// <summary>
    /// A 3 x 3 cubic DraggablePuzzle joined as SinglePlayerScene joins it, in a 600 x 600 window
    /// over a 600 x 300 picture (view scale 1, pieces 200 x 100). The pieces start in the free band
    /// below the picture, piece (i, j) in band cell (2 - i, 2 - j).
    /// </summary>
    internal sealed class PuzzleTable : IDisposable
    {
        public static readonly Vector2f PieceSize = new Vector2f(200, 100);

        public PuzzleTable(string title)
        {
            Window = new RenderWindow(new VideoMode(600, 600), title, Styles.None);
            Shader = new FileGameResources("Resources").GetShader("vertex.vert", "glowFrag.frag");
            Picture = new Image(600, 300, Color.Green);
            var options = new PuzzlerOptions { WidthPieces = 3, HeightPieces = 3, ViewBounds = new Vector2f(600, 600) };
            var puzzle = new PuzzlerFactory(new FileGameResources("Resources"), Shader)
                .Generate(PuzzleGeneratorType.Cubic, Picture, options);
            foreach (var piece in puzzle)
            {
                var column = piece.Index % 3;
                var row = piece.Index / 3;
                piece.Position = new Vector2f((2 - column) * PieceSize.X, 300 + (2 - row) * PieceSize.Y);
                piece.GlobalLogicalBounds.X = piece.Position.X;
                piece.GlobalLogicalBounds.Y = piece.Position.Y;
            }

            Join(new DraggablePuzzle(Window, puzzle));
            Input = new DesktopInput(title, Frame);
        }

        public RenderWindow Window { get; }
        public Shader Shader { get; }
        public Image Picture { get; }
        public DesktopInput Input { get; }
        public IDraggablePuzzle Puzzle { get; private set; }
        public List<PuzzlePiece> Placed { get; } = new List<PuzzlePiece>();
        public int Completions { get; private set; }

        public PuzzlePiece this[int column, int row] => Puzzle.CurrentPuzzle[column, row];

        public static Vector2f PlaceOf(int column, int row)
        {
            return new Vector2f(column * PieceSize.X, row * PieceSize.Y);
        }

        /// <summary>
        /// Takes a puzzle over as the scene does: events subscribed, drag resumed.
        /// </summary>
        public void Join(IDraggablePuzzle puzzle)
        {
            Puzzle = puzzle;
            Puzzle.OnPieceComplete += Placed.Add;
            Puzzle.OnPuzzleComplete += () => Completions++;
            Puzzle.OnPieceMoved += piece => { };
            Puzzle.ResumeDrag();
        }

        /// <summary>
        /// Drags the piece by its centre with the real mouse so that its top left lands on target.
        /// </summary>
        public void DragTo(PuzzlePiece piece, Vector2f target)
        {
            var centre = PieceSize / 2;
            Input.Drag(piece.Position + centre, target + centre);
        }

        public void Frame()
        {
            Window.DispatchEvents();
            Puzzle.Update(Time.FromMilliseconds(16));
            Window.Clear();
            Window.Draw(Puzzle);
            Window.Display();
        }

        public void Dispose()
        {
            Puzzle.Dispose();
            Shader.Dispose();
            Picture.Dispose();
            Window.Close();
            Window.Dispose();
        }
    }
}
