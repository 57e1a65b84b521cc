/*
 * Scales an image by nearest-neighbour sampling: every target pixel copies the four RGBA bytes of
 * the source pixel whose coordinates are the target's, scaled down by integer division.
 */
using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.Graphics
{
    public static class ImageExtensions
    {
        /// <summary>
        /// Returns a new image of the given size, each pixel taken from the nearest source pixel.
        /// </summary>
        public static Image Resize(this Image image, Vector2u size)
        {
            var source = image.Pixels;
            var sourceSize = image.Size;
            var pixels = new byte[size.X * size.Y * 4];
            for (uint y = 0; y < size.Y; y++)
            {
                // Widening to ulong keeps y times the source height from overflowing uint; a
                // target height of 4 from a source height of 2 maps rows 0, 1, 2, 3 to 0, 0, 1, 1.
                var sourceY = (uint)((ulong)y * sourceSize.Y / size.Y);
                for (uint x = 0; x < size.X; x++)
                {
                    var sourceX = (uint)((ulong)x * sourceSize.X / size.X);
                    var from = (sourceY * sourceSize.X + sourceX) * 4;
                    var to = (y * size.X + x) * 4;
                    for (var channel = 0; channel < 4; channel++)
                    {
                        pixels[to + channel] = source[from + channel];
                    }
                }
            }

            return new Image(size.X, size.Y, pixels);
        }
    }
}
