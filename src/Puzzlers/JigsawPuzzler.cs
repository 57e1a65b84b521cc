/*
 * Cuts an image into interlocking jigsaw pieces. GeneratePuzzle enlarges the image for large piece
 * counts, fills a grid of pieces and gives each piece flat, tab or blank sides that match its
 * neighbours. It then builds tab masks sized to the piece, renders each piece's texture and scales
 * its sprite to the view. The mask images are shared state: GenerateToothImages rebuilds them for
 * each puzzle, and GenerateJigsawPieceTexture and AdjustBoundsForToothes read them, so those two
 * must run after it. Black mask pixels mark the tab shape: for a tab they select source pixels
 * outside the piece, and for a blank they clear pixels inside it.
 */
using System;
using Puzzler.Models;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Graphics;

namespace Puzzler.Puzzlers
{
    public class JigsawPuzzler : IPuzzler
    {
        private readonly Random mRandom = new Random();
        private readonly Shader mShaderToUse;
        /// <summary>
        /// Templates loaded once at construction. Each side also has an Image field holding its
        /// mask, which GenerateToothImages rebuilds at the current piece size.
        /// </summary>
        private Texture mUp;
        private Image mUpImage;
        private Texture mDown;
        private Image mDownImage;
        private Texture mRight;
        private Image mRightImage;
        private Texture mLeft;
        private Image mLeftImage;
        /// <summary>
        /// Depth of a tab as a percentage of the piece's width or height.
        /// </summary>
        private uint mOutPercentage = 20;
        private readonly Color mPieceColor = Color.Black;

        public JigsawPuzzler(IGameResources resources, Shader shader)
        {
            mUp = resources.GetTexture("JigsawPieces/Up.png");
            mDown = resources.GetTexture("JigsawPieces/Down.png");
            mLeft = resources.GetTexture("JigsawPieces/Left.png");
            mRight = resources.GetTexture("JigsawPieces/Right.png");
            mShaderToUse = shader;
        }

        public Puzzle GeneratePuzzle(Image originalImage, PuzzlerOptions options)
        {
            // From 1000 to 3998 pieces the image is enlarged 2.5 times, and from 3999 up 4.5
            // times, e.g. 800 × 600 becomes 2000 × 1500 or 3600 × 2700. In these cases the
            // caller's image is disposed and replaced. Below 1000 pieces the image is used as
            // given and is not disposed here.
            if (options.TotalPieces>999 && options.TotalPieces<3999)
            {
                var newWidth = originalImage.Size.X * 2.5f;
                var newHeight = originalImage.Size.Y * 2.5f;
                var resizedImage = 
                    originalImage.Resize(
                        new Vector2u((uint)newWidth,
                            (uint)newHeight));
                originalImage.Dispose();
                originalImage = resizedImage;
            }
            else if (options.TotalPieces >= 3999)
            {
                var newWidth = originalImage.Size.X * 4.5f;
                var newHeight = originalImage.Size.Y * 4.5f;
                var resizedImage =
                    originalImage.Resize(
                        new Vector2u((uint)newWidth,
                            (uint)newHeight));
                originalImage.Dispose();
                originalImage = resizedImage;
            }

            // The grid is indexed [column, row] and is WidthPieces by HeightPieces.
            var puzzle = new JigsawPiece[options.WidthPieces, options.HeightPieces];
            var actualPuzzle = new Puzzle(puzzle, mShaderToUse);

            var originalWidth = originalImage.Size.X;
            var fitInToSizeVector = options.ViewBounds*ConfigurationConsts.PuzzleScale;
            // Only the width sets the display scale: a 2000-pixel-wide image in a 1000-unit-wide
            // view gives 2, and every sprite's scale is later divided by it.
            var proportion = originalWidth / fitInToSizeVector.X;

            for (uint x = 0; x < options.WidthPieces; x++)
            {
                for (uint y = 0; y < options.HeightPieces; y++)
                {
                    // About 80 percent of pieces are flagged for extra points.
                    var isExtraPoints = mRandom.Next(0, 100) < 80;
                    // Row-major index: with 10 columns, piece (3, 2) gets 23.
                    var index = (int)(x + y * options.WidthPieces);
                    puzzle[x, y] = new JigsawPiece {Index = index, IsExtraPoints = isExtraPoints};
                }
            }

            // Sides are assigned in a separate pass after all pieces exist. Columns go left to
            // right and rows top to bottom, so the pieces above and to the left are already set
            // when a piece is reached.
            for (uint x = 0; x < options.WidthPieces; x++)
            {
                for (uint y = 0; y < options.HeightPieces; y++)
                {
                    UpdateJigsawSides(options, puzzle, x, y);
                }
            }

            // Integer division drops leftover pixels: a 1003-pixel width over 10 columns gives
            // 100-pixel pieces, and the image's last 3 pixel columns belong to no piece.
            var newJigsawPieceSizeX = originalImage.Size.X / (uint)options.WidthPieces;
            var newJigsawPieceSizeY = originalImage.Size.Y / (uint)options.HeightPieces;

            // Must run before the texture loop, since the cutting and bounds code read the masks
            // built here.
            GenerateToothImages(newJigsawPieceSizeX, newJigsawPieceSizeY);

            for (uint x = 0; x < options.WidthPieces; x++)
            {
                for (uint y = 0; y < options.HeightPieces; y++)
                {
                    var piece = puzzle[x, y];
                    // The texture is at image resolution. Dividing the sprite scale by the
                    // proportion brings it to view size.
                    var sprite = new Sprite(GenerateJigsawPieceTexture(options, originalImage, piece, x, y));
                    sprite.Scale /= proportion;
                    piece.SetSprite(sprite);
                    piece.GlobalLogicalBounds = AdjustBoundsForToothes(piece, newJigsawPieceSizeX,
                        newJigsawPieceSizeY, proportion);
                }
            }



            return actualPuzzle;
        }

        /// <summary>
        /// Gives a piece random sides, then overrides each side facing an already assigned neighbour
        /// with its opposite so tab meets blank.
        /// </summary>
        private void UpdateJigsawSides(PuzzlerOptions options, JigsawPiece[,] puzzle, uint x, uint y)
        {
            // Maps a tab to a blank and a blank to a tab. Flat and any other value give Flat.
            JigsawType negateType(JigsawType type)
            {
                if (type == JigsawType.In)
                {
                    return JigsawType.Out;
                }

                if (type == JigsawType.Out)
                {
                    return JigsawType.In;
                }

                return JigsawType.Flat;
            }

            var actualPiece = puzzle[x, y];

            // Border sides are always Flat, which also keeps the tab code from reading outside the
            // image.
            var isLeftMost = x == 0;
            var isRightMost = x == options.WidthPieces - 1;
            var isTop = y == 0;
            var isBottom = y == options.HeightPieces - 1;

            actualPiece.Up = GenerateType(isTop);
            actualPiece.Down = GenerateType(isBottom);
            actualPiece.Right = GenerateType(isRightMost);
            actualPiece.Left = GenerateType(isLeftMost);

            //top
            if (!isTop && y - 1 >= 0)
            {
                var upNeighbour = puzzle[x, y - 1];
                if (upNeighbour.Down != JigsawType.NotSet)
                {
                    actualPiece.Up = negateType(upNeighbour.Down);
                }
            }

            //bottom
            if (!isBottom && y + 1 < puzzle.GetLength(1))
            {
                var downNeighbour = puzzle[x, y + 1];
                if (downNeighbour.Up != JigsawType.NotSet)
                {
                    actualPiece.Down = negateType(downNeighbour.Up);
                }
            }

            //right
            if (!isRightMost && x + 1 < puzzle.GetLength(0))
            {
                var rightNeighbour = puzzle[x + 1, y];
                if (rightNeighbour.Left != JigsawType.NotSet)
                {
                    actualPiece.Right = negateType(rightNeighbour.Left);
                }
            }

            //left
            if (!isLeftMost && x - 1 >= 0)
            {
                var leftNeighbour = puzzle[x - 1, y];
                if (leftNeighbour.Right != JigsawType.NotSet)
                {
                    actualPiece.Left = negateType(leftNeighbour.Right);
                }
            }
        }

        /// <summary>
        /// With isFlat false, Next(100) above 50 means 51 to 99, so a tab comes up 49 times in 100
        /// and a blank 51 times.
        /// </summary>
        private JigsawType GenerateType(bool isFlat)
        {
            if (isFlat)
            {
                return JigsawType.Flat;
            }

            if (mRandom.Next(100) > 50)
            {
                return JigsawType.Out;
            }

            return JigsawType.In;
        }

        private Texture GenerateJigsawPieceTexture(PuzzlerOptions options, Image fullImage, JigsawPiece piece, uint arrayX, uint arrayY)
        {
            // Same piece size as GeneratePuzzle computes, so it matches the masks.
            var pieceSizeX = fullImage.Size.X / (uint)options.WidthPieces;
            var pieceSizeY = fullImage.Size.Y / (uint)options.HeightPieces;

            //calculate the buffer to the pixels of the image
            var leftTooth = piece.Left == JigsawType.Out ? CalculateToothSize(pieceSizeX) : 0;
            var rightTooth = piece.Right == JigsawType.Out ? CalculateToothSize(pieceSizeX) : 0;
            var upTooth = piece.Up == JigsawType.Out ? CalculateToothSize(pieceSizeY) : 0;
            var downTooth = piece.Down == JigsawType.Out ? CalculateToothSize(pieceSizeY) : 0;


            // Only tab sides add padding. For example, a 100 × 80 piece with tabs on its left and
            // top gets 20 and 16 extra pixels and a 120 × 96 buffer.
            var width = leftTooth + pieceSizeX + rightTooth;
            var height = upTooth + pieceSizeY + downTooth;

            // Indexed [x, y]. Cells that are never written stay as the zero colour, which is fully
            // transparent, so the padding corners beside the tabs stay empty.
            var pixels = new Color[width, height];

            //copy real pixels of image
            for (var x = arrayX * pieceSizeX; x < arrayX * pieceSizeX + pieceSizeX; x++)
            {
                for (var y = arrayY * pieceSizeY; y < arrayY * pieceSizeY + pieceSizeY; y++)
                {
                    // The piece's own rectangle of the source is copied in, shifted right by the
                    // left tab and down by the top tab.
                    pixels[x - arrayX * pieceSizeX + leftTooth, y - arrayY * pieceSizeY + upTooth] = fullImage.GetPixel(x, y);
                }
            }

            SaveToFile(pixels, $@"D:\Temp\Pieces\{arrayX}_{arrayY}_1", (int)width, (int)height);

            //apply up
            if (piece.Up == JigsawType.Out)
            {
                Console.WriteLine($"Up out {arrayX} {arrayY}");
                // A top tab takes the strip of rows just above the piece from the source. Pieces
                // in the top row are always Flat there, so the unsigned start row never drops
                // below zero.
                var xPixel = 0;
                var yPixel = 0;
                for (var x = arrayX * pieceSizeX; x < arrayX * pieceSizeX + pieceSizeX; x++)
                {
                    for (var y = arrayY * pieceSizeY - upTooth; y < arrayY * pieceSizeY; y++)
                    {
                        // Black mask pixels copy the source and all others become transparent,
                        // which carves the tab's outline.
                        if (mUpImage.GetPixel((uint)xPixel, (uint)yPixel) == mPieceColor)
                        {
                            var sourceColor = fullImage.GetPixel(x, y);
                            pixels[xPixel + leftTooth, yPixel] = sourceColor;
                        }
                        else
                        {
                            pixels[xPixel + leftTooth, yPixel] = Color.Transparent;
                        }
                        yPixel++;
                    }

                    yPixel = 0;
                    xPixel++;
                }
            }
            else if (piece.Up == JigsawType.In)
            {
                Console.WriteLine($"Up In {arrayX} {arrayY}");
                // A top blank clears, in the piece's first rows, the pixels where the upper
                // neighbour's Down mask is black, so that neighbour's tab fits. upTooth is zero
                // here, so row indices start at 0.
                var xPixel = 0;
                var yPixel = 0;
                for (var x = arrayX * pieceSizeX; x < arrayX * pieceSizeX + pieceSizeX; x++)
                {
                    for (var y = arrayY * pieceSizeY; y < arrayY * pieceSizeY + mDownImage.Size.Y; y++)
                    {
                        if (mDownImage.GetPixel((uint)xPixel, (uint)yPixel) == mPieceColor)
                        {
                            pixels[xPixel + leftTooth, yPixel] = Color.Transparent;
                        }

                        yPixel++;
                    }

                    yPixel = 0;
                    xPixel++;
                }
            }

            SaveToFile(pixels, $@"D:\Temp\Pieces\{arrayX}_{arrayY}_2", (int)width, (int)height);

            //apply down
            if (piece.Down == JigsawType.Out)
            {
                Console.WriteLine($"Down out {arrayX} {arrayY}");
                // A bottom tab copies the rows just below the piece and writes them after the top
                // padding and the body.
                var xPixel = 0;
                var yPixel = 0;
                for (var x = arrayX * pieceSizeX; x < arrayX * pieceSizeX + pieceSizeX; x++)
                {
                    for (var y = arrayY * pieceSizeY + pieceSizeY; y < arrayY * pieceSizeY + pieceSizeY + downTooth; y++)
                    {
                        if (mDownImage.GetPixel((uint)xPixel, (uint)yPixel) == mPieceColor)
                        {
                            var sourceColor = fullImage.GetPixel(x, y);
                            pixels[xPixel + leftTooth, upTooth + pieceSizeY + yPixel] = sourceColor;
                        }
                        else
                        {
                            pixels[xPixel + leftTooth, upTooth + pieceSizeY + yPixel] = Color.Transparent;
                        }
                        yPixel++;
                    }

                    yPixel = 0;
                    xPixel++;
                }
            }
            else if (piece.Down == JigsawType.In)
            {
                Console.WriteLine($"Down In {arrayX} {arrayY}");
                var xPixel = 0;
                var yPixel = 0;
                // The blank covers the last tooth-height rows of the body, cut with the Up mask
                // that the lower neighbour's tab uses. The loop variable y only counts rows.
                var sectionToIgnoreY = mUpImage.Size.Y; 
                for (var x = arrayX * pieceSizeX; x < arrayX * pieceSizeX + pieceSizeX; x++)
                {
                    for (var y = arrayY * pieceSizeY+ upTooth +pieceSizeY - sectionToIgnoreY; y < arrayY * pieceSizeY + upTooth + pieceSizeY; y++)
                    {
                        if (mUpImage.GetPixel((uint) xPixel, (uint)yPixel) == mPieceColor)
                        {
                            pixels[leftTooth + xPixel, pieceSizeY + upTooth - sectionToIgnoreY + yPixel] =
                                Color.Transparent;
                        }

                        yPixel++;
                    }

                    yPixel = 0;
                    xPixel++;
                }
            }
            SaveToFile(pixels, $@"D:\Temp\Pieces\{arrayX}_{arrayY}_3", (int)width, (int)height);

            //apply right
            if (piece.Right == JigsawType.Out)
            {
                Console.WriteLine($"Right out {arrayX} {arrayY}");
                // A right tab copies the columns just right of the piece and places them after the
                // left padding and the body.
                var xPixel = 0;
                var yPixel = 0;
                for (var x = arrayX * pieceSizeX + pieceSizeX; x < arrayX * pieceSizeX + pieceSizeX + rightTooth; x++)
                {
                    for (var y = arrayY * pieceSizeY; y < arrayY * pieceSizeY + pieceSizeY; y++)
                    {
                        if (mRightImage.GetPixel((uint)xPixel, (uint)yPixel) == mPieceColor)
                        {
                            var sourceColor = fullImage.GetPixel(x, y);
                            pixels[pieceSizeX+leftTooth + xPixel, yPixel + upTooth] = sourceColor;
                        }
                        else
                        {
                            pixels[pieceSizeX + leftTooth + xPixel, yPixel + upTooth] = Color.Transparent;
                        }
                        yPixel++;
                    }

                    yPixel = 0;
                    xPixel++;
                }
            }
            else if (piece.Right == JigsawType.In)
            {
                Console.WriteLine($"Right In {arrayX} {arrayY}");
                var xPixel = 0;
                var yPixel = 0;
                // The blank clears the last tooth-width columns of the body with the Left mask
                // that the right neighbour's tab uses.
                var sectionToIgnoreX = mLeftImage.Size.X;
                for (var x = arrayX * pieceSizeX + leftTooth + pieceSizeX - sectionToIgnoreX; x < arrayX * pieceSizeX + pieceSizeX + leftTooth; x++)
                {
                    for (var y = arrayY * pieceSizeY + upTooth; y < arrayY * pieceSizeY + upTooth + pieceSizeY; y++)
                    {
                        if (mLeftImage.GetPixel((uint)xPixel, (uint)yPixel) == mPieceColor)
                        {
                            pixels[
                                    pieceSizeX + leftTooth - sectionToIgnoreX + xPixel,
                                    upTooth + yPixel] =
                                Color.Transparent;
                        }

                        yPixel++;
                    }

                    yPixel = 0;
                    xPixel++;
                }
            }

            SaveToFile(pixels, $@"D:\Temp\Pieces\{arrayX}_{arrayY}_4", (int)width, (int)height);

            //apply left
            if (piece.Left == JigsawType.Out)
            {
                Console.WriteLine($"Left out {arrayX} {arrayY}");
                // A left tab copies the columns just left of the piece into the buffer's first
                // columns. The first column of pieces always has a Flat left side, so the start
                // column stays at or above zero.
                var xPixel = 0;
                var yPixel = 0;
                for (var x = arrayX * pieceSizeX - leftTooth; x < arrayX * pieceSizeX; x++)
                {
                    for (var y = arrayY * pieceSizeY ; y < arrayY * pieceSizeY + pieceSizeY; y++)
                    {
                        if (mLeftImage.GetPixel((uint)xPixel, (uint)yPixel) == mPieceColor)
                        {
                            var sourceColor = fullImage.GetPixel(x, y);
                            pixels[xPixel, yPixel+upTooth] = sourceColor;
                        }
                        else
                        {
                            pixels[xPixel, yPixel + upTooth] = Color.Transparent;
                        }
                        yPixel++;
                    }

                    yPixel = 0;
                    xPixel++;
                }
            }
            else if (piece.Left == JigsawType.In)
            {
                Console.WriteLine($"Left In {arrayX} {arrayY}");
                // leftTooth is zero for a blank, so this clears the body's first columns with the
                // Right mask that the left neighbour's tab uses.
                var xPixel = 0;
                var yPixel = 0;
                for (var x = arrayX * pieceSizeX ; x < arrayX * pieceSizeX + mRightImage.Size.X; x++)
                {
                    for (var y = arrayY * pieceSizeY; y < arrayY * pieceSizeY + pieceSizeY; y++)
                    {
                        if (mRightImage.GetPixel((uint)xPixel, (uint)yPixel) == mPieceColor)
                        {
                                pixels[leftTooth+xPixel, yPixel+upTooth] = Color.Transparent;
                        }

                        yPixel++;
                    }

                    yPixel = 0;
                    xPixel++;
                }
            }
      
                SaveToFile(pixels, $@"D:\Temp\Pieces\{arrayX}_{arrayY}_5", (int)width, (int)height);

            // The texture holds its own copy of the pixels, so the image can be released when the
            // method returns.
            using var pieceImage = new Image(pixels);
            return new Texture(pieceImage);
        }



        private Rectangle AdjustBoundsForToothes(JigsawPiece piece, uint newWidth, uint newHeight, float imageScaleToView)
        {
            // Only left and top tabs shift the bounds, which cover the body and not the tabs,
            // converted to view units. For example, a 20-pixel left tab at proportion 2 moves X by
            // 10 and sets BoundsPosition.X to 10.
            uint leftAdjust = piece.Left == JigsawType.Out ? mLeftImage.Size.X : 0;
            uint rightAdjust = piece.Right == JigsawType.Out ? mRightImage.Size.X : 0;
            uint upAdjust = piece.Up == JigsawType.Out ? mUpImage.Size.Y : 0;
            uint downAdjust = piece.Down == JigsawType.Out ? mDownImage.Size.Y : 0;
            var bounds = new Rectangle
            {
                X = piece.Position.X+leftAdjust/imageScaleToView,
                Y = piece.Position.Y+upAdjust/imageScaleToView,
                Width = newWidth/imageScaleToView,
                Height = newHeight/imageScaleToView
            };
            piece.BoundsPosition = new Vector2f(leftAdjust / imageScaleToView, upAdjust / imageScaleToView);
            return bounds;
        }

        private void SaveToFile(Color[,] pixels, string path, int width, int height)
        {
        }

        private uint CalculateToothSize(uint newSizeInPixels)
        {
            // Integer percentage, rounded down: a 103-pixel side gives 2060 / 100 = 20.
            return (newSizeInPixels * mOutPercentage) / 100;
        }

        private void GenerateToothImages(uint newJigsawSizeX, uint newJigsawSizeY)
        {
            // Mask sizes match exactly what the texture code indexes: Up and Down are piece-wide
            // and tab-high, while Left and Right are tab-wide and piece-high.
            var leftRightToothSizeX = CalculateToothSize(newJigsawSizeX);
            var upDownToothSizeY = CalculateToothSize(newJigsawSizeY);

            // The masks of an earlier puzzle are released before they are replaced.
            mUpImage?.Dispose();
            mDownImage?.Dispose();
            mRightImage?.Dispose();
            mLeftImage?.Dispose();

            // The template copy is released when the method ends, while the resized mask stays in
            // the field.
            using var upImage = mUp.CopyToImage();
            mUpImage = upImage.Resize(new Vector2u(newJigsawSizeX, upDownToothSizeY));

            using var downImage = mDown.CopyToImage();
            mDownImage = downImage.Resize(new Vector2u(newJigsawSizeX, upDownToothSizeY));

            using var rightImage = mRight.CopyToImage();
            mRightImage = rightImage.Resize(new Vector2u(leftRightToothSizeX, newJigsawSizeY));

            using var leftImage = mLeft.CopyToImage();
            mLeftImage = leftImage.Resize(new Vector2u(leftRightToothSizeX, newJigsawSizeY));

        }
    }
}
