/*
 * A multiplayer scene whose Dispose, Draw, Switched and Update overrides all do nothing, so it
 * shows and updates nothing of its own.
 */
using SimplyCode.SFML.Games.Gui;
using SimplyCode.SFML.Games.Scenes;
using SFML.Graphics;

namespace Puzzler.Scenes.MultiPlayer
{
    public class SelectHostScene : Scene
    {
        private TextBox mChooseIp;
        
        public override void Dispose()
        {
        }

        public override void Draw(RenderTarget target, RenderStates states)
        {
        }

        public override void Switched(SceneChangeState state)
        {
        }

        public override void Update(SFML.System.Time timeElapsed)
        {
        }
    }
}
