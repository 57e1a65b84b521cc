using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;

namespace Puzzler.Tests
{
    /// <summary>
    /// The game with one frame of its GameLoop callable from a test.
    /// </summary>
    internal sealed class TestPuzzleGame : PuzzleGame
    {
        public TestPuzzleGame(RenderWindow window)
            : base(window, new FileGameResources("Resources"))
        {
        }

        public void RunFrame()
        {
            mWindow.DispatchEvents();
            Update(Time.FromMilliseconds(16));
            Draw(mWindow);
            mWindow.Display();
        }
    }
}
