// Stand-in for SFML.Net's Window module (video modes, windows, events, keyboard, mouse, cursors) over CSFML 2.5.
using System;
using SFML.System;
using static SFML.Native;

namespace SFML.Window
{
    public struct VideoMode
    {
        public uint Width;
        public uint Height;
        public uint BitsPerPixel;

        public VideoMode(uint width, uint height)
        {
            Width = width;
            Height = height;
            BitsPerPixel = 32;
        }

        public static VideoMode DesktopMode => sfVideoMode_getDesktopMode();
    }

    [Flags]
    public enum Styles
    {
        None = 0,
        Titlebar = 1,
        Resize = 2,
        Close = 4,
        Fullscreen = 8,
        Default = Titlebar | Resize | Close
    }

    /// <summary>A window; every window here is an sfRenderWindow, so the sfRenderWindow_* functions are used.</summary>
    public class Window : IDisposable
    {
        private IntPtr mCPtr;

        internal Window(IntPtr pointer)
        {
            mCPtr = pointer;
        }

        internal IntPtr CPointer => mCPtr;

        public event EventHandler Closed;
        public event EventHandler<KeyEventArgs> KeyPressed;
        public event EventHandler<KeyEventArgs> KeyReleased;
        public event EventHandler<TextEventArgs> TextEntered;
        public event EventHandler<MouseWheelScrollEventArgs> MouseWheelScrolled;

        public Vector2u Size => sfRenderWindow_getSize(mCPtr);

        public bool IsOpen => mCPtr != IntPtr.Zero && sfRenderWindow_isOpen(mCPtr);

        public void Close() => sfRenderWindow_close(mCPtr);

        public void Display() => sfRenderWindow_display(mCPtr);

        public void SetFramerateLimit(uint limit) => sfRenderWindow_setFramerateLimit(mCPtr, limit);

        public void SetMouseCursor(Cursor cursor) => sfRenderWindow_setMouseCursor(mCPtr, cursor.CPointer);

        public void SetMouseCursorGrabbed(bool grabbed) => sfRenderWindow_setMouseCursorGrabbed(mCPtr, grabbed);

        public void SetMouseCursorVisible(bool visible) => sfRenderWindow_setMouseCursorVisible(mCPtr, visible);

        /// <summary>Polls every pending event and raises the matching C# event.</summary>
        public void DispatchEvents()
        {
            while (sfRenderWindow_pollEvent(mCPtr, out NativeEvent e))
            {
                // Only close, text, key and wheel-scroll events are raised, and every other event
                // type is dropped. SFML.Net raises an event for each kind, such as resize, focus
                // changes and mouse moves.
                switch (e.Type)
                {
                    case 0:
                        Closed?.Invoke(this, EventArgs.Empty);
                        break;
                    case 4:
                        TextEntered?.Invoke(this, new TextEventArgs { Unicode = ToText(e.I4) });
                        break;
                    case 5:
                    case 6:
                        var key = new KeyEventArgs { Code = (Keyboard.Key)e.I4 };
                        (e.Type == 5 ? KeyPressed : KeyReleased)?.Invoke(this, key);
                        break;
                    case 8:
                        // Only the delta is passed on. The wheel and cursor position that
                        // SFML.Net's MouseWheelScrollEventArgs also carries are left out.
                        MouseWheelScrolled?.Invoke(this, new MouseWheelScrollEventArgs { Delta = e.F8 });
                        break;
                }
            }
        }

        public void Dispose() => Free(ref mCPtr, sfRenderWindow_destroy);

        private static string ToText(int codePoint)
        {
            // Values outside Unicode or in the surrogate range give an empty string here. SFML.Net
            // hands every value to char.ConvertFromUtf32, which throws for them.
            bool valid = codePoint >= 0 && codePoint <= 0x10FFFF && (codePoint < 0xD800 || codePoint > 0xDFFF);
            return valid ? char.ConvertFromUtf32(codePoint) : "";
        }
    }

    public class KeyEventArgs : EventArgs
    {
        public Keyboard.Key Code;
    }

    public class TextEventArgs : EventArgs
    {
        public string Unicode;
    }

    public class MouseWheelScrollEventArgs : EventArgs
    {
        public float Delta;
    }

    public static class Mouse
    {
        public enum Button
        {
            Left,
            Right,
            Middle,
            XButton1,
            XButton2
        }

        public static Vector2i GetPosition(Window relativeTo) => sfMouse_getPositionRenderWindow(relativeTo.CPointer);

        public static bool IsButtonPressed(Button button) => sfMouse_isButtonPressed(button);
    }

    public static class Keyboard
    {
        /// <summary>Key codes in the order of CSFML's sfKeyCode.</summary>
        public enum Key
        {
            Unknown = -1,
            A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
            Num0, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9,
            Escape, LControl, LShift, LAlt, LSystem, RControl, RShift, RAlt, RSystem, Menu,
            LBracket, RBracket, Semicolon, Comma, Period, Quote, Slash, Backslash, Tilde, Equal, Hyphen,
            Space, Enter, Backspace, Tab, PageUp, PageDown, End, Home, Insert, Delete,
            Add, Subtract, Multiply, Divide, Left, Right, Up, Down,
            Numpad0, Numpad1, Numpad2, Numpad3, Numpad4, Numpad5, Numpad6, Numpad7, Numpad8, Numpad9,
            F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15, Pause,
            KeyCount,
            Dash = Hyphen,
            Back = Backspace,
            BackSpace = Backspace,
            BackSlash = Backslash,
            SemiColon = Semicolon,
            Return = Enter
        }

        public static bool IsKeyPressed(Key key) => sfKeyboard_isKeyPressed(key);
    }

    public class Cursor : IDisposable
    {
        private IntPtr mCPtr;

        /// <summary>Makes a cursor from RGBA pixels of the given size.</summary>
        public Cursor(byte[] pixels, Vector2u size, Vector2u hotspot)
        {
            mCPtr = Check(sfCursor_createFromPixels(pixels, size, hotspot), "cursor");
        }

        internal IntPtr CPointer => mCPtr;

        public void Dispose() => Free(ref mCPtr, sfCursor_destroy);
    }
}
