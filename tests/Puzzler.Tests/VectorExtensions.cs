using SFML.System;

namespace Puzzler.Tests
{
    internal static class VectorExtensions
    {
        /// <summary>
        /// The vector as a tuple, which assertion messages show by value.
        /// </summary>
        public static (float X, float Y) AsTuple(this Vector2f vector)
        {
            return (vector.X, vector.Y);
        }
    }
}
