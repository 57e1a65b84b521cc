/*
 * Mutable float rectangle used for piece hit tests. It can check overlap against another Rectangle
 * or an SFML FloatRect, and extension methods save and load it in binary.
 */
using System;
using System.IO;
using SFML.Graphics;
using SFML.System;

namespace Puzzler
{
    public class Rectangle
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }

        public bool Contains(float x, float y)
        {
            // Strict comparisons leave the edges outside: with X 0 and Width 10, x values of 0 and
            // 10 fail while 5 passes. Nothing is normalised, so a negative Width or Height makes
            // every point fail.
            return x > X && x < X + Width && y > Y && y < Y + Height;
        }

        public bool Contains(Vector2f point)
        {
            return point.X > X && point.X < X + Width && point.Y > Y && point.Y < Y + Height;
        }

        public bool Intersects(Rectangle rect)
        {
            // Min and max normalise a negative size, so X 10 with Width -10 spans 0 to 10.
            float xMin = Math.Min(X, X + Width);
            float xMax = Math.Max(X, X + Width);
            float yMin = Math.Min(Y, Y + Height);
            float yMax = Math.Max(Y, Y + Height);

            float targetXMin = Math.Min(rect.X, rect.X + rect.Width);
            float targetXMax = Math.Max(rect.X, rect.X + rect.Width);
            float targetYMin = Math.Min(rect.Y, rect.Y + rect.Height);
            float targetYMax = Math.Max(rect.Y, rect.Y + rect.Height);

            float interLeft = Math.Max(xMin, targetXMin);
            float interTop = Math.Max(yMin, targetYMin);
            float interRight = Math.Min(xMax, targetXMax);
            float interBottom = Math.Min(yMax, targetYMax);

            // The comparison is strict, so touching rectangles do not intersect: spans 0 to 10 and
            // 10 to 20 give a left of 10 and a right of 10.
            if (interLeft < interRight && interTop < interBottom)
                return true;

            return false;
        }

        public bool Intersects(FloatRect rect)
        {
            // Same test as the Rectangle overload, with Left and Top in place of X and Y.
            float xMin = Math.Min(X, X + Width);
            float xMax = Math.Max(X, X + Width);
            float yMin = Math.Min(Y, Y + Height);
            float yMax = Math.Max(Y, Y + Height);

            float targetXMin = Math.Min(rect.Left, rect.Left + rect.Width);
            float targetXMax = Math.Max(rect.Left, rect.Left + rect.Width);
            float targetYMin = Math.Min(rect.Top, rect.Top + rect.Height);
            float targetYMax = Math.Max(rect.Top, rect.Top + rect.Height);

            float interLeft = Math.Max(xMin, targetXMin);
            float interTop = Math.Max(yMin, targetYMin);
            float interRight = Math.Min(xMax, targetXMax);
            float interBottom = Math.Min(yMax, targetYMax);

            if (interLeft < interRight && interTop < interBottom)
                return true;

            return false;
        }

    }

    public static class RectangleExtensions
    {
        public static void SerializeInto(this Rectangle rec, Stream outputStream)
        {
            var writer = new BinaryWriter(outputStream);
            // Writes four 4-byte floats in X, Y, Width, Height order. The writer is left
            // undisposed so the stream stays open.
            writer.Write(rec.X);
            writer.Write(rec.Y);
            writer.Write(rec.Width);
            writer.Write(rec.Height);
        }

        public static Rectangle DeserializeRectangle(this Stream inputStream)
        {
            var reader = new BinaryReader(inputStream);
            // Initializers run in written order, so the reads match the write order.
            return new Rectangle()
            {
                X = reader.ReadSingle(),
                Y = reader.ReadSingle(),
                Width = reader.ReadSingle(),
                Height = reader.ReadSingle(),
            };
        }
    }
}
