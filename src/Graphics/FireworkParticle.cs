/*
 * A single coloured circle used by the firework system. Each Update moves it by its velocity,
 * scales it from 1 toward ScaleTo in step with the lifetime left, and counts the lifetime down.
 * Once no lifetime is left, the next Update hides it.
 */
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.ParticleSystem;

namespace Puzzler.Graphics
{
    public class FireworkParticle : IParticle, Drawable, IUpdatable
    {
        private CircleShape mShape;
        /// <summary>
        /// Turns the remaining lifetime into a percentage. A start lifetime under one millisecond
        /// makes that integer division throw.
        /// </summary>
        private readonly Time mStartLifetime;
        private bool mIsVisible = true;

        public FireworkParticle(Vector2f position, float radius, Color fillColor, Time lifeTime)
        {
            mShape = new CircleShape(radius)
            {
                Position = position,
                FillColor = fillColor
            };
            LifeTime = lifeTime;
            mStartLifetime = LifeTime;
        }

        public Time LifeTime { get; private set; }

        public Vector2f Velocity { get; set; }

        public float ScaleTo { get; set; }

        public virtual void Dispose()
        {
            mShape.Dispose();
            mShape = null;
        }

        public virtual void Draw(RenderTarget target, RenderStates states)
        {    
            if (mIsVisible is false)
            {
                return;
            }
            target.Draw(mShape, states);
        }

        public virtual void Update(Time timeElapsed)
        {
            mShape.Position += Velocity * timeElapsed.AsSeconds();
            // Integer percentage: with 3000 ms at the start and 1500 ms left it is 50, so a
            // ScaleTo of 0.1 gives a scale of 0.1 + 0.009 × 50 = 0.55.
            var remainingPercent = 100 * LifeTime.AsMilliseconds() / mStartLifetime.AsMilliseconds();

            // The scale runs from 1 at the start down to ScaleTo as the lifetime runs out.
            float newScaleX = ScaleTo + ((1f - ScaleTo)/ 100f) *  remainingPercent;
            float newScaleY = ScaleTo + ((1f - ScaleTo)/ 100f) *  remainingPercent;
            mShape.Scale = new Vector2f(newScaleX, newScaleY);

            if (mIsVisible)
            {
                // The check comes before the decrement, so the call that finds no lifetime left
                // hides the circle without subtracting. Later calls go on subtracting.
                if (LifeTime.AsMilliseconds() <= 0)
                {
                    mIsVisible = false;
                    return;
                }
            }
            LifeTime -= timeElapsed;
        }
    }
}
