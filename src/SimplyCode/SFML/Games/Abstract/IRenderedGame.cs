using SFML.Graphics;

namespace SimplyCode.SFML.Games.Abstract
{
    /// <summary>
    /// A game that draws into a window, cleared each frame with a colour of its own.
    /// </summary>
    public interface IRenderedGame
    {
        /// <summary>
        /// Sets the colour every following frame is cleared with.
        /// </summary>
        void ChangeClearColor(Color color);
    }
}
