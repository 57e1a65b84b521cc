/*
 * A settings scene whose four overrides are all empty, so it draws nothing, ignores time and scene
 * changes, and holds nothing to release.
 */
using SimplyCode.SFML.Games.Scenes;
using SFML.Graphics;
using SFML.System;

namespace Puzzler.Scenes.Settings
{
    public class GlobalSettingsScene : Scene
    {
        public override void Update(Time timeElapsed)
        {
        }

        public override void Draw(RenderTarget target, RenderStates states)
        {
        }

        public override void Switched(SceneChangeState state)
        {
        }

        public override void Dispose()
        {
        }
    }
}
