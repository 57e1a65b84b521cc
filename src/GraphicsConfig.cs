/*
 * Shared palette and drawing defaults. The fourth Color argument is alpha, so values below 255
 * draw partly transparent. CurrentClearColor starts as LightBlue and is passed to ChangeClearColor
 * when PuzzleGame is constructed.
 */
using SFML.Graphics;

namespace Puzzler
{
    public static class GraphicsConfig
    {
        public static readonly SFML.Graphics.Color LightBlue = new SFML.Graphics.Color(158,221,255, 200);
        public static readonly SFML.Graphics.Color LightPink = new SFML.Graphics.Color(243,191,255, 200);
        public static readonly SFML.Graphics.Color LightenGreen = new SFML.Graphics.Color(118,225,102,125);
        public static readonly SFML.Graphics.Color DarkRed = new SFML.Graphics.Color(124,0,42,200);
        public static readonly SFML.Graphics.Color BlackTransparent = new SFML.Graphics.Color(0, 0, 0, 200);
        public static readonly SFML.Graphics.Color GrayTransparent = new SFML.Graphics.Color(64,64,64,128);
        public static readonly SFML.Graphics.Color GreenScreenColor = Color.Blue;

        public static Color CurrentClearColor { get; set; } = LightBlue;

        public static string FontName = "ARIAL.TTF";

    }
}
