/*
 * Gives SpawnerParticleSystem a function that makes sparkles. Each sparkle is a circle of the
 * given radius, created at the spawn position in one of three colours picked at random. It moves
 * in a straight line by its Velocity, which starts at zero.
 */
using System;
using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.ParticleSystem
{
    /// <summary>
    /// Makes spawners of small bright dots.
    /// </summary>
    public static class SparkleParticleSystem
    {
        private static readonly Color[] Colors = { Color.White, Color.Yellow, new Color(255, 215, 0) };
        private static readonly Random Random = new Random();

        /// <param name="maxParticles">The most sparkles alive at once.</param>
        /// <param name="particlesPerSecond">How many sparkles are spawned each second.</param>
        /// <param name="radius">The radius of each sparkle.</param>
        public static SpawnerParticleSystem Create(int maxParticles, int particlesPerSecond, float radius)
        {
            return new SpawnerParticleSystem(maxParticles, particlesPerSecond,
                position => new Sparkle(position, radius, Colors[Random.Next(Colors.Length)]));
        }

        private class Sparkle : IParticle
        {
            private readonly CircleShape mShape;

            public Sparkle(Vector2f position, float radius, Color color)
            {
                // The shape's origin stays at zero, so the spawn position is the top-left corner
                // of the circle's bounding box, not its centre.
                mShape = new CircleShape(radius) { Position = position, FillColor = color };
            }

            public Vector2f Velocity { get; set; }

            public void Update(Time timeElapsed)
            {
                // Velocity is in units per second: a velocity of (10, -20) over 0.5 s moves the
                // dot by (5, -10).
                mShape.Position += Velocity * timeElapsed.AsSeconds();
            }

            public void Draw(RenderTarget target, RenderStates states)
            {
                target.Draw(mShape, states);
            }

            public void Dispose()
            {
                mShape.Dispose();
            }
        }
    }
}
