using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.Graphics
{
    public static class TextureExtensions
    {
        /// <summary>
        /// Returns a new texture of the given size with this texture's picture scaled into it.
        /// </summary>
        public static Texture Resize(this Texture texture, Vector2u size)
        {
            using var image = texture.CopyToImage();
            using var resized = image.Resize(size);
            return new Texture(resized);
        }

        /// <summary>
        /// Returns a new texture in which every pixel of the colour from is the colour to.
        /// </summary>
        public static Texture ChangeColor(this Texture texture, Color from, Color to)
        {
            using var image = texture.CopyToImage();
            for (uint x = 0; x < image.Size.X; x++)
            {
                for (uint y = 0; y < image.Size.Y; y++)
                {
                    if (image.GetPixel(x, y) == from)
                    {
                        image.SetPixel(x, y, to);
                    }
                }
            }

            return new Texture(image);
        }
    }
}
