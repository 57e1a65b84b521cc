/*
 * Cuts an image into a grid of equal rectangular pieces and packs them into a Puzzle that shares
 * the shader given at construction. GeneratePuzzle walks the grid column by column and calls
 * GenerateCubicPieceTexture for each cell, which copies that cell's pixels out of the full image
 * into a new texture. Every sprite is shrunk by one common factor so the whole image fits the
 * scaled view width. All pieces start at position (0,0).
 */
using System;
using Puzzler.Models;
using SFML.Graphics;
using SFML.System;

namespace Puzzler
{
    public class CubicPuzzler : IPuzzler
    {
        private Shader mShaderToUse;

        public CubicPuzzler(Shader puzzleShader)
        {
            mShaderToUse = puzzleShader;
        }

        public Puzzle GeneratePuzzle(Image image, PuzzlerOptions options)
        {
            int puzzleWidth = options.WidthPieces;
            int puzzleHeight = options.HeightPieces;
            Puzzle puzzle = new Puzzle(new PuzzlePiece[puzzleWidth, puzzleHeight], mShaderToUse);

            var viewbounds = options.ViewBounds * ConfigurationConsts.PuzzleScale;
            // Ratio of image pixels to view units. For a 1200-pixel-wide image and a scaled view
            // width of 600 it is 2, so each sprite is drawn at half size.
            var scale = (float) image.Size.X / viewbounds.X;

            for (int x = 0; x < puzzleWidth; x++)
            {
                for (int y = 0; y < puzzleHeight; y++)
                {
                    var texture = GenerateCubicPieceTexture(image, options, x, y);
                    var sprite = new Sprite(texture);
                    sprite.Scale /= scale;

                    // Row-major index: in a 4-column grid, cell (1,2) gets 1 + 2*4 = 9. The same
                    // value seeds the initial drawing order.
                    var pieceIndex = x + y * puzzleWidth;
                    puzzle[x, y] = new PuzzlePiece(sprite)
                    {
                        Index = pieceIndex,
                        DrawingOrderIndex = pieceIndex,
                        GlobalLogicalBounds = new Rectangle()
                        {
                            Width = sprite.GetGlobalBounds().Width,
                            Height = sprite.GetGlobalBounds().Height,
                            X = sprite.Position.X,
                            Y = sprite.Position.Y,
                        },
                        BoundsPosition = new Vector2f(0,0)
                    };
                }
            }

            return puzzle;
        }

        private Texture GenerateCubicPieceTexture(Image fullImage, PuzzlerOptions options, int x, int y)
        {
            int puzzleWidth = options.WidthPieces;
            // Integer division drops leftover pixels. A 1003-pixel-wide image split into 4 gives
            // 250-pixel pieces, and the last 3 columns are never copied.
            uint pieceWidth = (uint)(fullImage.Size.X / puzzleWidth);
            uint pieceHeight = (uint)(fullImage.Size.Y / options.HeightPieces);

            var pixels = new Color[pieceWidth, pieceHeight];


            uint startX = (uint) x * pieceWidth;
            uint startY = (uint) y * pieceHeight;

            for (uint i = startX, fromX = 0; i < startX + pieceWidth; i++, fromX++)
            {
                for (uint j = startY, fromY = 0; j < startY + pieceHeight; j++, fromY++)
                {
                    pixels[fromX, fromY] = fullImage.GetPixel(i, j);
                }
            }

            return new Texture(new Image(pixels));
        }
    }
}
