/*
 * Checks that the file-selection text box accepts a name only when its extension is among the
 * supported image formats. An unsupported name is turned into an empty selection, and the case of
 * the extension does not matter. Clearing the selection clears the shown text as well.
 */
using System;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Gui;
using Xunit;

namespace Puzzler.Tests
{
    public class SelectFileTextBoxTests : IDisposable
    {
        private readonly RenderWindow mWindow = new RenderWindow(new VideoMode(600, 200), "puzzler-test-file-box", Styles.None);

        [Fact]
        public void OnlySupportedPictureFormatsAreTaken()
        {
            var resources = new FileGameResources("Resources");
            // `using var` disposes the box when the method ends, before Dispose closes the window.
            using var box = new SelectFileTextBox(mWindow, resources.GetTexture("SelectFileIcon.png"),
                resources.GetFont("ARIAL.TTF"), new Vector2f(10, 10), GlobalConfig.SupportedImageFormats);

            box.SelectedFile = "notes.txt";
            Assert.Equal(string.Empty, box.SelectedFile);

            box.SelectedFile = "picture.png";
            Assert.Equal("picture.png", box.SelectedFile);

            // An upper-case extension is accepted and the name is kept exactly as given.
            box.SelectedFile = "PICTURE.PNG";
            Assert.Equal("PICTURE.PNG", box.SelectedFile);

            box.SelectedFile = string.Empty;
            Assert.Equal(string.Empty, box.SelectedFile);
            Assert.Equal(string.Empty, box.Text);
        }

        public void Dispose()
        {
            mWindow.Close();
            mWindow.Dispose();
        }
    }
}
