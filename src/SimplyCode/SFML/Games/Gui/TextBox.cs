/*
 * A single-line text input bound to one window. Update polls the left mouse button and, on the
 * frame it goes down, gives focus if the cursor is inside the box and takes it away otherwise. A
 * TextEntered handler, attached in the constructor, appends typed characters or handles backspace,
 * but only while the box has focus. Draw shows focus with a black outline instead of a grey one.
 * Dispose detaches the handler from the window.
 */
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// A box that takes the text typed while it has the focus, which a click on it gives and a
    /// click elsewhere takes away. Backspace removes the last character.
    /// </summary>
    public class TextBox : IGuiControl
    {
        private static readonly Vector2f BoxSize = new Vector2f(400, 40);

        protected readonly Window mWindow;
        private readonly RectangleShape mBox;
        private readonly Text mText;
        private bool mHasFocus;
        private bool mWasMouseDown;

        public TextBox(Window window, Font font, Vector2f position)
        {
            mWindow = window;
            mBox = new RectangleShape(BoxSize) { FillColor = Color.White, OutlineThickness = 2 };
            mText = new Text(string.Empty, font, 24) { FillColor = Color.Black };
            Position = position;
            Enabled = true;
            mWindow.TextEntered += OnTextEntered;
        }

        public string Text
        {
            get => mText.DisplayedString;
            set => mText.DisplayedString = value;
        }

        public Vector2f Position
        {
            get => mBox.Position;
            set
            {
                mBox.Position = value;
                // The text is inset 5 pixels from the box's top-left corner and moves with it.
                mText.Position = new Vector2f(value.X + 5, value.Y + 5);
            }
        }

        public FloatRect Bounds => mBox.GetGlobalBounds();

        public bool Enabled { get; set; }

        public virtual void Update(Time timeElapsed)
        {
            var isMouseDown = Mouse.IsButtonPressed(Mouse.Button.Left);
            // Only the moment the button goes down counts, so a held button is handled once;
            // without mWasMouseDown, focus would be rechecked on every frame while it is held.
            if (isMouseDown && !mWasMouseDown)
            {
                var mouse = Mouse.GetPosition(mWindow);
                mHasFocus = Bounds.Contains(mouse.X, mouse.Y);
            }
            mWasMouseDown = isMouseDown;
        }

        public virtual void Draw(RenderTarget target, RenderStates states)
        {
            mBox.OutlineColor = mHasFocus ? Color.Black : new Color(128, 128, 128);
            target.Draw(mBox, states);
            target.Draw(mText, states);
        }

        public virtual void Dispose()
        {
            mWindow.TextEntered -= OnTextEntered;
            mBox.Dispose();
            mText.Dispose();
        }

        private void OnTextEntered(object sender, TextEventArgs e)
        {
            if (!mHasFocus)
            {
                return;
            }

            // Backspace arrives as the character '\b'; on empty text it does nothing.
            if (e.Unicode == "\b")
            {
                if (Text.Length > 0)
                {
                    Text = Text.Substring(0, Text.Length - 1);
                }
            }
            else if (!char.IsControl(e.Unicode, 0))
            {
                // Other control characters, such as Enter or Tab, are ignored, so only printable
                // input is appended.
                Text += e.Unicode;
            }
        }
    }
}
