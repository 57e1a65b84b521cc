/*
 * Shared constants: the scale applied to puzzle view bounds and the menu font file.
 */
using static SFML.Window.VideoMode;

namespace Puzzler.Models
{
    public static class ConfigurationConsts
    {
        public static readonly float PuzzleScale = 1f;
        public static readonly string MenuFontName = "ARIAL.TTF";
    }
}
