using System;
using System.Diagnostics;
using SFML.System;

namespace Puzzler.Tests
{
    /// <summary>
    /// Real mouse and keyboard input on the test display through xdotool; the given frame runs
    /// between the steps so the code under test polls each state.
    /// </summary>
    internal sealed class DesktopInput
    {
        private readonly string mWindowTitle;
        private readonly Action mFrame;

        public DesktopInput(string windowTitle, Action frame)
        {
            mWindowTitle = windowTitle;
            mFrame = frame;
        }

        public void Click(Vector2f point)
        {
            MoveTo(point);
            Run("mousedown 1");
            Run("mouseup 1");
        }

        public void Drag(Vector2f from, Vector2f to)
        {
            MoveTo(from);
            Run("mousedown 1");
            MoveTo(to);
            Run("mouseup 1");
        }

        /// <summary>
        /// Turns the wheel up by the given notches, each of which zooms the play view out by 0.1.
        /// </summary>
        public void Scroll(int notches)
        {
            Run($"click --repeat {notches} 4");
        }

        public void Type(string text)
        {
            Run($"type --delay 30 \"{text}\"");
        }

        private void MoveTo(Vector2f point)
        {
            Run($"search --name \"^{mWindowTitle}$\" mousemove --sync --window %1 {(int)point.X} {(int)point.Y}");
        }

        private void Run(string arguments)
        {
            var startInfo = new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false };
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("xdotool " + arguments + " failed");
                }
            }

            mFrame();
            mFrame();
        }
    }
}
