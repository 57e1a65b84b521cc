using System;
using System.Collections.Generic;
using System.Linq;
using SFML.System;

namespace SimplyCode.SFML.Games.ParticleSystem
{
    /// <summary>
    /// Keeps spawning particles at a spawn point, each moving by Velocity for the Move time and
    /// then removed.
    /// </summary>
    public class SpawnerParticleSystem : Particles<IParticle>
    {
        private readonly Random mRandom = new Random();
        private readonly int mMaxParticles;
        private readonly int mParticlesPerSecond;
        private readonly Func<Vector2f, IParticle> mCreateParticle;
        private readonly IDictionary<IParticle, TimeSpan> mAges = new Dictionary<IParticle, TimeSpan>();
        private float mToSpawn;

        /// <param name="maxParticles">The most particles alive at once.</param>
        /// <param name="particlesPerSecond">How many particles are spawned each second.</param>
        /// <param name="createParticle">Makes a particle at the given position.</param>
        public SpawnerParticleSystem(int maxParticles, int particlesPerSecond, Func<Vector2f, IParticle> createParticle)
        {
            mMaxParticles = maxParticles;
            mParticlesPerSecond = particlesPerSecond;
            mCreateParticle = createParticle;
        }

        public Vector2f SpawnPoint { get; set; }

        /// <summary>
        /// Particles start up to this far to the left or right of the spawn point.
        /// </summary>
        public int SpawnPointDelta { get; set; }

        /// <summary>
        /// How long each particle moves before it is removed.
        /// </summary>
        public TimeSpan Move { get; set; }

        public Vector2f Velocity { get; set; }

        public override void Update(Time timeElapsed)
        {
            base.Update(timeElapsed);
            var elapsed = TimeSpan.FromTicks(timeElapsed.AsMicroseconds() * 10);
            lock (mLocker)
            {
                foreach (var particle in mAges.Keys.ToList())
                {
                    mAges[particle] += elapsed;
                    if (mAges[particle] >= Move)
                    {
                        mAges.Remove(particle);
                        Remove(particle);
                        particle.Dispose();
                    }
                }

                for (mToSpawn += mParticlesPerSecond * timeElapsed.AsSeconds(); mToSpawn >= 1; mToSpawn--)
                {
                    if (mAges.Count >= mMaxParticles)
                    {
                        continue;
                    }

                    var offset = mRandom.Next(-SpawnPointDelta, SpawnPointDelta + 1);
                    var particle = mCreateParticle(SpawnPoint + new Vector2f(offset, 0));
                    particle.Velocity = Velocity;
                    mAges.Add(particle, TimeSpan.Zero);
                    Add(particle);
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            mAges.Clear();
        }
    }
}
