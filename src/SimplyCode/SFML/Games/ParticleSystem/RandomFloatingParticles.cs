/*
 * Moves each particle through the base update, then, under the shared lock, puts each sprite's
 * position back into the width-by-height area, so particles drift across it without end.
 */
using SFML.System;

namespace SimplyCode.SFML.Games.ParticleSystem
{
    /// <summary>
    /// Particles floating over an area: one that drifts out over an edge comes back in over the
    /// opposite edge.
    /// </summary>
    public class RandomFloatingParticles : Particles<RotatingParticle>
    {
        private readonly int mWidth;
        private readonly int mHeight;

        public RandomFloatingParticles(int width, int height)
        {
            mWidth = width;
            mHeight = height;
        }

        public override void Update(Time timeElapsed)
        {
            base.Update(timeElapsed);
            lock (mLocker)
            {
                foreach (var particle in this)
                {
                    var position = particle.Drawable.Position;
                    particle.Drawable.Position = new Vector2f(Wrap(position.X, mWidth), Wrap(position.Y, mHeight));
                }
            }
        }

        /// <summary>
        /// Shifts a coordinate by one area size when it leaves the range. With size 800, -5 becomes
        /// 795 and 805 becomes 5, while 0 and 800 stay as they are.
        /// </summary>
        private static float Wrap(float value, int size)
        {
            if (value < 0)
            {
                return value + size;
            }

            return value > size ? value - size : value;
        }
    }
}
