using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games.Gui;

namespace SimplyCode.SFML.Games.Scenes
{
    /// <summary>
    /// A scene with a heads-up display that is updated and drawn over it.
    /// </summary>
    public abstract class PlayHUDScene : Scene
    {
        protected readonly IHud mHUD;

        protected PlayHUDScene(IHud hud)
        {
            mHUD = hud;
        }

        public override void Update(Time timeElapsed)
        {
            mHUD.Update(timeElapsed);
        }

        public override void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mHUD, states);
        }
    }
}
