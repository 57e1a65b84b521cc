/*
 * Process-wide static settings. ShowDebug is flipped by F10 in Program, and the file-selection
 * flag is copied from the loaded settings at startup.
 */
using System.Collections.Generic;

namespace Puzzler
{
    public static class GlobalConfig
    {
        public static bool ShowDebug;
        public static bool UseWindowsFileSelection;

        static GlobalConfig()
        {
            SupportedImageFormats = new List<string>()
            {
                "bmp",
                "png",
                "tga",
                "gif",
                "psd",
                "hdr",
                "pic",
                "jpg"
            };
        }

        public static IReadOnlyCollection<string> SupportedImageFormats { get; private set; }
    }
}
