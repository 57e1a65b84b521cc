/*
 * Writes a Vector2f as two floats, X then Y, and reads it back in the same order, so each vector
 * takes eight bytes of the stream.
 */
using System.IO;
using SFML.System;

namespace SimplyCode.SFML.Games.Extensions
{
    public static class Vector2fExtensions
    {
        public static void SerializeInto(this Vector2f vector, Stream outputStream)
        {
            var writer = new BinaryWriter(outputStream);
            writer.Write(vector.X);
            writer.Write(vector.Y);
        }

        public static Vector2f DeserializeVector2f(this Stream inputStream)
        {
            var reader = new BinaryReader(inputStream);
            // Arguments are evaluated left to right, so the first float read becomes X.
            return new Vector2f(reader.ReadSingle(), reader.ReadSingle());
        }
    }
}
