/*
 * Plain settings holder for a frame-rate cap, resolution, full-screen flag and a file-selection
 * flag, with no behaviour.
 */
namespace Puzzler.Configuration
{
    public class PuzzleGlobalSettings
    {
        public uint FPSRateLimit { get; set; }

        public uint ResolutionWidth { get; set; }
        public uint ResolutionHeight { get; set; }

        public bool FullScreen { get; set; }

        public bool UseWindowsFileSelection { get; set; }
    }
}
