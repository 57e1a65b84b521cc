/*
 * Describes one bundled image: its category, name, file path and pixel resolution.
 */
using SFML.System;

namespace Puzzler.Prepackaging
{
    public class PrepackagedImage
    {
        public string Category { get; set; }

        public string Name { get; set; }

        public string FullFilePath { get; set; }

        public Vector2i Resolution { get; set; }
    }
}
