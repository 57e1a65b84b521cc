/*
 * Builds a frame texture by starting from a fully transparent image and painting every pixel that
 * lies within the given thickness of any edge.
 */
using SFML.Graphics;

namespace SimplyCode.SFML.Games.Graphics
{
    public static class TextureFactory
    {
        /// <summary>
        /// Makes a transparent texture with a border of the given colour and thickness.
        /// </summary>
        public static Texture CreateHollowTexture(uint width, uint height, Color color, uint thickness)
        {
            using var image = new Image(width, height, Color.Transparent);
            for (uint x = 0; x < width; x++)
            {
                for (uint y = 0; y < height; y++)
                {
                    // With a width of 10 and a thickness of 2, columns 0, 1, 8 and 9 are painted;
                    // a thickness of half the size or more fills the whole image.
                    if (x < thickness || y < thickness || x >= width - thickness || y >= height - thickness)
                    {
                        image.SetPixel(x, y, color);
                    }
                }
            }

            return new Texture(image);
        }
    }
}
