using System;
using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.ParticleSystem
{
    /// <summary>
    /// One particle of a particle system, moving by its velocity in units per second.
    /// </summary>
    public interface IParticle : Drawable, IUpdatable, IDisposable
    {
        Vector2f Velocity { get; set; }
    }
}
