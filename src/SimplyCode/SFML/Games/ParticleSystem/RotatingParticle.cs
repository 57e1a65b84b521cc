using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.ParticleSystem
{
    /// <summary>
    /// A picture that drifts by its velocity and spins about its centre at a speed in degrees per
    /// second.
    /// </summary>
    public class RotatingParticle : IParticle
    {
        private readonly float mSpeed;

        public RotatingParticle(float speed, Texture texture)
        {
            mSpeed = speed;
            Drawable = new Sprite(texture)
            {
                Origin = new Vector2f(texture.Size.X / 2f, texture.Size.Y / 2f)
            };
        }

        public Sprite Drawable { get; }

        public Vector2f Velocity { get; set; }

        public void Update(Time timeElapsed)
        {
            Drawable.Position += Velocity * timeElapsed.AsSeconds();
            Drawable.Rotation += mSpeed * timeElapsed.AsSeconds();
        }

        public void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(Drawable, states);
        }

        public void Dispose()
        {
            Drawable.Dispose();
        }
    }
}
