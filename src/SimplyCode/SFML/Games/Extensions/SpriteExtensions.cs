/*
 * Writes a sprite to a stream in a fixed binary order and reads it back in that same order:
 * texture width and height as uints, the RGBA bytes, then position, scale and origin as float
 * pairs, then rotation as a float. Both methods must keep this order exactly.
 */
using System.IO;
using SFML.Graphics;

namespace SimplyCode.SFML.Games.Extensions
{
    public static class SpriteExtensions
    {
        /// <summary>
        /// Writes the sprite's picture (size and pixels), position, scale, origin and rotation.
        /// </summary>
        public static void SerializeInto(this Sprite sprite, Stream outputStream)
        {
            var writer = new BinaryWriter(outputStream);
            using (var image = sprite.Texture.CopyToImage())
            {
                writer.Write(image.Size.X);
                writer.Write(image.Size.Y);
                writer.Write(image.Pixels);
            }

            sprite.Position.SerializeInto(outputStream);
            sprite.Scale.SerializeInto(outputStream);
            sprite.Origin.SerializeInto(outputStream);
            writer.Write(sprite.Rotation);
        }

        public static Sprite DeserializeSprite(this Stream inputStream)
        {
            var reader = new BinaryReader(inputStream);
            var width = reader.ReadUInt32();
            var height = reader.ReadUInt32();
            // Four bytes per pixel, so a 10 by 20 picture reads 800 bytes.
            var pixels = reader.ReadBytes((int)(width * height * 4));
            Texture texture;
            using (var image = new Image(width, height, pixels))
            {
                texture = new Texture(image);
            }

            // Object initializer members run in the order written, so position, scale and origin
            // are read before rotation, matching the order in which they were written.
            return new Sprite(texture)
            {
                Position = inputStream.DeserializeVector2f(),
                Scale = inputStream.DeserializeVector2f(),
                Origin = inputStream.DeserializeVector2f(),
                Rotation = reader.ReadSingle()
            };
        }
    }
}
