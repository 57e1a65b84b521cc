using System.Collections.Generic;
using System.IO;
using System.Linq;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// A text box for a file path with an icon beside it; with UseWindowsFileSelection a click on
    /// the icon picks the file in the Windows file dialog. Only files of the supported formats
    /// are taken.
    /// </summary>
    public class SelectFileTextBox : TextBox
    {
        private readonly SpriteButton mIcon;
        private readonly IReadOnlyCollection<string> mSupportedFormats;

        public SelectFileTextBox(Window window, Texture icon, Font font, Vector2f position, IReadOnlyCollection<string> supportedFormats)
            : base(window, font, position)
        {
            mSupportedFormats = supportedFormats;
            mIcon = new SpriteButton(icon, window);
            mIcon.Position = new Vector2f(Bounds.Left + Bounds.Width + 10, position.Y);
            mIcon.OnPress += OnIconPressed;
        }

        public bool UseWindowsFileSelection { get; set; }

        /// <summary>
        /// The path in the box, or empty when it is not of a supported format.
        /// </summary>
        public string SelectedFile
        {
            get => mSupportedFormats.Contains(Path.GetExtension(Text).TrimStart('.').ToLowerInvariant()) ? Text : string.Empty;
            set => Text = value;
        }

        public override void Update(Time timeElapsed)
        {
            base.Update(timeElapsed);
            mIcon.Update(timeElapsed);
        }

        public override void Draw(RenderTarget target, RenderStates states)
        {
            base.Draw(target, states);
            target.Draw(mIcon, states);
        }

        public override void Dispose()
        {
            mIcon.OnPress -= OnIconPressed;
            mIcon.Dispose();
            base.Dispose();
        }

        private void OnIconPressed()
        {
            if (!UseWindowsFileSelection)
            {
                return;
            }

            var dialog = new System.Windows.Forms.OpenFileDialog
            {
                Filter = "Images|" + string.Join(";", mSupportedFormats.Select(f => "*." + f))
            };
            // The game keeps the cursor in its window, which would keep the dialog from the mouse.
            mWindow.SetMouseCursorGrabbed(false);
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SelectedFile = dialog.FileName;
            }
            dialog.Dispose();
            // The closed dialog leaves the screen once its messages are handled.
            System.Windows.Forms.Application.DoEvents();
            mWindow.SetMouseCursorGrabbed(true);
        }
    }
}
