using SFML.Audio;
using SFML.Graphics;

namespace SimplyCode.SFML.Games
{
    /// <summary>
    /// Loads the game's pictures, sounds, fonts and shaders by file name. Each call gives a new
    /// object, which the caller disposes.
    /// </summary>
    public interface IGameResources
    {
        Texture GetTexture(string name);
        Sound GetSound(string name);
        Font GetFont(string name);
        Shader GetShader(string vertexName, string fragmentName);
    }
}
