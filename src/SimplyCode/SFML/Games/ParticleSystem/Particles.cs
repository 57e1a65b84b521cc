/*
 * A generic container that passes Update, Draw and Dispose on to every particle it holds. Each
 * pass runs under the same lock as Add, Remove and Clear, so a particle added from another thread
 * never changes the list during a pass. Dispose disposes every particle and then empties the set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.ParticleSystem
{
    /// <summary>
    /// A set of particles updated and drawn together. Changes and passes over the set hold
    /// mLocker, so particles may be added from another thread.
    /// </summary>
    public class Particles<T> : Drawable, IUpdatable, IDisposable, IEnumerable<T>
        where T : IParticle
    {
        protected readonly object mLocker = new object();
        private readonly List<T> mParticles = new List<T>();

        public void Add(T particle)
        {
            lock (mLocker)
            {
                mParticles.Add(particle);
            }
        }

        public void Remove(T particle)
        {
            lock (mLocker)
            {
                // Removes only the first equal particle and does not dispose it.
                mParticles.Remove(particle);
            }
        }

        public void Clear()
        {
            lock (mLocker)
            {
                mParticles.Clear();
            }
        }

        public virtual void Update(Time timeElapsed)
        {
            lock (mLocker)
            {
                // Monitor locks are re-entrant, so an Update that adds or removes particles on
                // this same thread would still change the list during ForEach, which then throws.
                mParticles.ForEach(p => p.Update(timeElapsed));
            }
        }

        public virtual void Draw(RenderTarget target, RenderStates states)
        {
            lock (mLocker)
            {
                mParticles.ForEach(p => target.Draw(p, states));
            }
        }

        public virtual void Dispose()
        {
            lock (mLocker)
            {
                mParticles.ForEach(p => p.Dispose());
                mParticles.Clear();
            }
        }

        public IEnumerator<T> GetEnumerator() => mParticles.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
