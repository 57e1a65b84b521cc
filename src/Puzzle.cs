/*
 * Holds the grid of pieces for one puzzle and draws them sorted by DrawingOrderIndex, so a higher
 * index lands on top. A piece marked ShouldOutline is drawn twice: first enlarged through the
 * shared shader to form a halo, then normally over it. With debug drawing on, one red rectangle
 * per piece is created once and moved to that piece's logical bounds every frame. The grid can be
 * written to and rebuilt from a stream, and Update advances only pieces marked IsExtraPoints.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.DebugHelpers;
using SimplyCode.SFML.Games.Saving;

namespace Puzzler
{
    public class Puzzle : IPuzzle, Drawable
    {
        protected PuzzlePiece[,] mPieces;

        /// <summary>
        /// Built the first time Draw runs with debug on. It is indexed like mPieces and sized from
        /// the bounds at that moment.
        /// </summary>
        private DebugRectangle[,] mDebugRec;
        private Shader mShader;

        /// <summary>
        /// Leaves mPieces null, so DeserializeFrom must run before drawing, indexing or
        /// enumerating.
        /// </summary>
        public Puzzle(Shader puzzleShader)
        {
            mShader = puzzleShader;
        }

        public Puzzle(PuzzlePiece[,] pieces, Shader puzzleShader)
        {
            mPieces = pieces;
            mShader = puzzleShader;
        }

        public void Draw(RenderTarget target, RenderStates states)
        {
            if (GlobalConfig.ShowDebug &&
                mDebugRec == null)
            {
                mDebugRec = new DebugRectangle[mPieces.GetLength(0), mPieces.GetLength(1)];
                for (int x = 0; x < mPieces.GetLength(0); x++)
                for (int y = 0; y < mPieces.GetLength(1); y++)
                {
                    var piece = mPieces[x, y];
                    var rect = new FloatRect(piece.GlobalLogicalBounds.X, piece.GlobalLogicalBounds.Y,
                        piece.GlobalLogicalBounds.Width, piece.GlobalLogicalBounds.Height);

                    mDebugRec[x, y] = new DebugRectangle(rect, Color.Red, 5u);

                }
            }

            var order = GetDrawableOrderedPieces();
            foreach (var p in order)
            {
                if (p.ShouldOutline)
                {
                    // A copy of the states carries the shader, so the plain second draw of the
                    // same piece is not affected.
                    var newStates = new RenderStates(states);
                    newStates.Shader = mShader;
                    mShader.SetUniform("tex0", p.Texture);

                    var oldScale = p.Scale;
                    var oldPos = p.Position;
                    // Temporary 15% enlargement, shifted up and left by 2% of the texture size, so
                    // a 200x100 texture moves by (4,2). Scale and position are restored before the
                    // normal draw.
                    p.Scale *= 1.15f;
                    p.Position -= new Vector2f(p.Texture.Size.X, p.Texture.Size.Y) * 0.02f;

                    target.Draw(p, newStates);

                    p.Scale = oldScale;
                    p.Position = oldPos;
                    target.Draw(p, states);
                }
                else if (p.IsExtraPoints)
                {
                    target.Draw(p, states);
                }
                else
                {
                    target.Draw(p, states);
                }



                if (GlobalConfig.ShowDebug)
                {
                    int px = 0;
                    int py = 0;
                    // Linear search for the grid cell holding p. py is declared outside the inner
                    // loop so the found cell survives the break, and it is reset for each new
                    // column.
                    for (; px < mPieces.GetLength(0); px++)
                    {
                        bool found = false;
                        for (; py < mPieces.GetLength(1); py++)
                        {
                            if (p == mPieces[px, py])
                            {
                                found = true;
                                break;
                            }
                        }

                        if (found)
                            break;

                        py = 0;
                    }

                    mDebugRec[px, py].Position = new Vector2f(p.GlobalLogicalBounds.X, p.GlobalLogicalBounds.Y);
                    target.Draw(mDebugRec[px, py], states);
                }
            }
        }

        public PuzzlePiece this[int x, int y]
        {
            get => mPieces[x, y];
            set => mPieces[x, y] = value;
        }
        public int Columns => mPieces.GetLength(0);
        public int Rows => mPieces.GetLength(1);

        public void Dispose()
        {
            if(mPieces != null)
                foreach (var piece in mPieces)
                    piece.Dispose();

            mPieces = null;
            mShader = null;
        }

        private IEnumerable<PuzzlePiece> GetDrawableOrderedPieces()
        {
            // OrderBy is stable, so pieces with equal DrawingOrderIndex keep the array's
            // enumeration order, where y varies fastest: (0,0), (0,1), and so on.
            return GetEnumerable()
                .OrderBy(p => p.DrawingOrderIndex);
        }

        private IEnumerable<PuzzlePiece> GetEnumerable()
        {
            foreach (PuzzlePiece piece in mPieces)
                yield return piece;
        }

        public IEnumerator<PuzzlePiece> GetEnumerator() => GetEnumerable().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => mPieces.GetEnumerator();

        public void SerializeInto(Stream stream)
        {
            // The writer is not disposed, since disposing a BinaryWriter would close the stream
            // the pieces write into next.
            var writer = new BinaryWriter(stream);


            var width = mPieces.GetLength(0);
            var height = mPieces.GetLength(1);
            writer.Write(width);
            writer.Write(height);

            // Array enumeration runs y fastest within each x, the same order DeserializeFrom's
            // x-outer, y-inner loops read back.
            foreach (var piece in mPieces)
                piece.SerializeInto(stream);
        }

        public void DeserializeFrom(Stream stream)
        {
            var reader = new BinaryReader(stream);


            var width = reader.ReadInt32();
            var height = reader.ReadInt32();

            mPieces = new PuzzlePiece[width, height];
            for (int x = 0; x < width; x++)
            for (int y = 0; y < height; y++)
            {
                // Each piece starts empty and is filled from the stream. The shader is kept from
                // construction, not read from the stream.
                mPieces[x, y] = new PuzzlePiece();
                mPieces[x, y].DeserializeFrom(stream);
            }
        }

        public void Update(Time timeElapsed)
        {
            var extraPoints = GetEnumerable()
                .Where(p => p.IsExtraPoints);
            foreach (var p in extraPoints)
            {
                p.Update(timeElapsed);
            }
        }
    }
}
