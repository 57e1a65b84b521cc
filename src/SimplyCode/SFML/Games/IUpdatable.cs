using SFML.System;

namespace SimplyCode.SFML.Games
{
    /// <summary>
    /// Something that moves on with the game's clock once a frame.
    /// </summary>
    public interface IUpdatable
    {
        void Update(Time timeElapsed);
    }
}
