/*
 * Runs a modal loop on the given window. It builds a white panel, the title, the message and an OK
 * text button around the window centre. It then dispatches events, updates the button and redraws
 * until the button fires OnPress or the window closes, and disposes all of them on return. The
 * caller's own loop is blocked until then.
 */
using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// The buttons a message dialog offers.
    /// </summary>
    public enum MessageDialogButtons
    {
        Ok
    }

    /// <summary>
    /// Shows a title and a message in the middle of the window until the player presses OK.
    /// </summary>
    public static class MessageDialogWindow
    {
        public static void Open(RenderWindow window, Font font, string title, string message, MessageDialogButtons buttons)
        {
            var center = new Vector2f(window.Size.X / 2f, window.Size.Y / 2f);
            // The panel is 600 by 240 and is shifted back by half its size, so its centre sits on
            // the window centre.
            using var panel = new RectangleShape(new Vector2f(600, 240))
            {
                Position = center - new Vector2f(300, 120),
                FillColor = Color.White,
                OutlineColor = Color.Black,
                OutlineThickness = 2
            };
            using var titleText = new Text(title, font) { FillColor = Color.Black, Position = center - new Vector2f(280, 110) };
            using var messageText = new Text(message, font, 24) { FillColor = Color.Black, Position = center - new Vector2f(280, 50) };
            using var okButton = new TextButton(new Text("OK", font) { FillColor = Color.Black }, window, true)
            {
                Position = center + new Vector2f(-25, 50)
            };

            var isOpen = true;
            // The handler only clears the flag, which the loop condition reads at the start of
            // each pass.
            okButton.OnPress += () => isOpen = false;
            var clock = new Clock();
            while (isOpen && window.IsOpen)
            {
                window.DispatchEvents();
                okButton.Update(clock.Restart());
                window.Clear(new Color(220, 220, 220));
                window.Draw(panel);
                window.Draw(titleText);
                window.Draw(messageText);
                window.Draw(okButton);
                window.Display();
            }
        }
    }
}
