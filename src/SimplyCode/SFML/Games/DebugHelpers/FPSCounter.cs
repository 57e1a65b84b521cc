/*
 * Counts Update calls and, once at least a second of elapsed time has built up, writes that count
 * into a red text and starts again from zero; Draw only shows the last count.
 */
using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.DebugHelpers
{
    /// <summary>
    /// Shows how many frames were updated in the last second.
    /// </summary>
    public class FPSCounter : Drawable, IUpdatable
    {
        private readonly Text mText;
        private Time mElapsed = Time.Zero;
        private int mFrames;

        public FPSCounter(Font font)
        {
            mText = new Text("FPS: 0", font) { FillColor = Color.Red };
        }

        public void Update(Time timeElapsed)
        {
            mFrames++;
            mElapsed += timeElapsed;
            // With frames of 0.3 s, the fourth call brings the total to 1.2 s and shows 4; the
            // extra 0.2 s is dropped, not carried over.
            if (mElapsed >= Time.FromSeconds(1))
            {
                mText.DisplayedString = $"FPS: {mFrames}";
                mFrames = 0;
                mElapsed = Time.Zero;
            }
        }

        public void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mText, states);
        }
    }
}
