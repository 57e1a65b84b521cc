/*
 * Checks the settings loader against the settings XML file in the working directory. Without the
 * file, Get returns the very default object given to SetDefault. Once the file exists, Get returns
 * the values read from it. The file is deleted before the test and again in finally, so each run
 * starts without it.
 */
using System.IO;
using Puzzler.Configuration;
using SimplyCode.SFML.Games.CoreExtensions.Configuration;
using Xunit;

namespace Puzzler.Tests
{
    public class SettingsTests
    {
        private const string FileName = "PuzzleGlobalSettings.xml";

        [Fact]
        public void GetGivesTheDefaultWithoutTheFileAndTheFileValuesWithIt()
        {
            var defaults = new PuzzleGlobalSettings { ResolutionWidth = 1200, ResolutionHeight = 800, UseWindowsFileSelection = true };
            var settings = new ApplicationSettings<PuzzleGlobalSettings>();
            settings.SetDefault(defaults);
            File.Delete(FileName);
            try
            {
                // Same checks identity, so the default instance itself comes back, not a copy.
                Assert.Same(defaults, settings.Get());

                File.WriteAllText(FileName,
                    "<?xml version=\"1.0\"?>\n<PuzzleGlobalSettings>" +
                    "<ResolutionWidth>1024</ResolutionWidth><ResolutionHeight>768</ResolutionHeight>" +
                    "<FullScreen>true</FullScreen><UseWindowsFileSelection>false</UseWindowsFileSelection>" +
                    "</PuzzleGlobalSettings>");
                // Calling Get again on the same settings object reads the newly written file
                // instead of keeping the earlier default.
                var loaded = settings.Get();

                Assert.Equal(1024u, loaded.ResolutionWidth);
                Assert.Equal(768u, loaded.ResolutionHeight);
                // FullScreen is left unset in the defaults, so true here can only come from the
                // file.
                Assert.True(loaded.FullScreen);
                Assert.False(loaded.UseWindowsFileSelection);
            }
            finally
            {
                File.Delete(FileName);
            }
        }
    }
}
