/*
 * Builds each resource anew on every call from a path of the form root, folder, name, so nothing
 * is cached and each caller owns what it gets back.
 */
using System.IO;
using SFML.Audio;
using SFML.Graphics;

namespace SimplyCode.SFML.Games
{
    /// <summary>
    /// Reads resources from the Textures, Sounds, Fonts and Shaders folders under a root folder.
    /// </summary>
    public class FileGameResources : IGameResources
    {
        private readonly string mRoot;

        public FileGameResources(string root)
        {
            mRoot = root;
        }

        public Texture GetTexture(string name)
        {
            return new Texture(Path.Combine(mRoot, "Textures", name));
        }

        public Sound GetSound(string name)
        {
            return new Sound(new SoundBuffer(Path.Combine(mRoot, "Sounds", name)));
        }

        public Font GetFont(string name)
        {
            return new Font(Path.Combine(mRoot, "Fonts", name));
        }

        public Shader GetShader(string vertexName, string fragmentName)
        {
            // Only a vertex and a fragment shader are loaded: the geometry stage is passed as
            // null, and both files come from the Shaders folder.
            return new Shader(Path.Combine(mRoot, "Shaders", vertexName), null, Path.Combine(mRoot, "Shaders", fragmentName));
        }
    }
}
