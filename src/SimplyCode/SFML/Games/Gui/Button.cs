using System;
using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// A control that follows the mouse each update: OnHover when the mouse comes over it, and
    /// OnPress when the left button is pressed on it and released over it.
    /// </summary>
    public abstract class Button : IGuiControl
    {
        private readonly Window mWindow;
        private bool mIsHovered;
        private bool mIsPressed;
        private bool mWasMouseDown;

        protected Button(Window window)
        {
            mWindow = window;
            Enabled = true;
        }

        public event Action OnPress;
        public event Action OnHover;

        public abstract Vector2f Position { get; set; }
        public abstract FloatRect Bounds { get; }
        public bool Enabled { get; set; }

        public abstract void Draw(RenderTarget target, RenderStates states);
        public abstract void Dispose();

        public virtual void Update(Time timeElapsed)
        {
            var mouse = Mouse.GetPosition(mWindow);
            var isMouseDown = Mouse.IsButtonPressed(Mouse.Button.Left);
            var isOver = Bounds.Contains(mouse.X, mouse.Y);

            if (isOver && !mIsHovered)
            {
                OnHover?.Invoke();
            }
            mIsHovered = isOver;

            if (isOver && isMouseDown && !mWasMouseDown)
            {
                DoOnPress();
            }
            else if (mIsPressed && !isMouseDown)
            {
                DoOnRelease();
            }
            mWasMouseDown = isMouseDown;
        }

        protected virtual void DoOnPress()
        {
            mIsPressed = true;
        }

        /// <summary>
        /// A press released over the button is a click.
        /// </summary>
        protected virtual void DoOnRelease()
        {
            var isClick = mIsPressed && mIsHovered;
            mIsPressed = false;
            if (isClick)
            {
                OnPress?.Invoke();
            }
        }
    }
}
