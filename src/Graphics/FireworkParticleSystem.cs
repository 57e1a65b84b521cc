/*
 * Spawns ring-shaped firework bursts and ages them. AddFireworkExplosion creates particles spread
 * evenly round a circle, each burst with one random colour and speed. Update advances every
 * particle, adds a fixed gravity step to its vertical velocity and removes the expired ones. Both
 * methods hold the base class's mLocker while they touch the particle list.
 */
using System;
using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.ParticleSystem;

namespace Puzzler.Graphics
{
    public class FireworkConfig
    {
        public int ExplosionParticles { get; set; }

        public Vector2f CenterPosition { get; set; }
    }

    public class FireWorkParticleSystem : Particles<FireworkParticle>
    {
        /// <summary>
        /// Added to the vertical velocity once per Update call, whatever the elapsed time. Positive
        /// Y points down the screen.
        /// </summary>
        private readonly float mGravity;
        private readonly Random mRandom = new Random();
        private readonly IList<Color> mColors = new List<Color>();

        public FireWorkParticleSystem(float gravity = 0.2f)
        {
            mColors = new List<Color>
            {
                Color.Blue, 
                Color.Green, 
                Color.Magenta, 
                Color.Red, 
                Color.Yellow
            };
            mGravity = gravity;
        }

        public void AddFireworkExplosion(params IEnumerable<FireworkConfig> explosions)
        {

            lock(mLocker)
            {
                foreach (var explosion in explosions)
                {
                    var color = mColors[mRandom.Next(0, mColors.Count)];
                    var numberOfExplosionParticles = explosion.ExplosionParticles;
                    // A burst has at most 60 particles. A count of zero makes the angle division
                    // below throw, and a negative count spawns nothing.
                    if (numberOfExplosionParticles > 60)
                    {
                        numberOfExplosionParticles = 60;
                    }
                    // Random.Next excludes the upper bound, so speeds run from 90 to 159 units per
                    // second, shared by the whole burst.
                    int speed = mRandom.Next(90, 160);
                    // Angle step in degrees, e.g. 60 particles gives 6; it is turned into radians
                    // for Math.Cos and Math.Sin.
                    int angle = 360 / numberOfExplosionParticles;

                    // Starting at i = 1 puts the last particle at n × angle, e.g. 60 × 6 = 360
                    // degrees. With 7 particles the step is 51 and the last particle sits at 357.
                    for (int i = 1; i < numberOfExplosionParticles + 1; i++)
                    {
                        var directionX = speed * Math.Cos(i * angle * Math.PI / 180);
                        var directionY = speed * Math.Sin(i * angle * Math.PI / 180);
                        // Radius 5 to 19. Each particle lives 3 seconds and shrinks to a tenth of
                        // its size.
                        var particleSize = mRandom.Next(5, 20);

                        var item = new FireworkParticle(explosion.CenterPosition, particleSize, color, Time.FromSeconds(3))
                        {
                            Velocity = new Vector2f((float)directionX, (float)directionY),
                            ScaleTo = 0.1f
                        };
                        Add(item);
                    }
                }
            }
        }

        public override void Update(Time timeElapsed)
        {
            // Removal waits until after the loop so the collection is not changed while it is
            // being enumerated.
            var toRemove = new List<FireworkParticle>();
            lock (mLocker)
            {
                foreach (var particle in this)
                {
                    particle.Update(timeElapsed);
                    // Gravity is applied after the particle has moved, so it first shows in the
                    // next call's motion.
                    var newVelocityY = particle.Velocity.Y + mGravity;
                    particle.Velocity = new Vector2f(particle.Velocity.X, newVelocityY);
                    if (particle.LifeTime.AsMilliseconds() <= 0)
                    {
                        toRemove.Add(particle);
                    }
                }

                foreach (var particle in toRemove)
                {
                    Remove(particle);
                }
            }
        }

        public override void Dispose()
        { }
    }
}
