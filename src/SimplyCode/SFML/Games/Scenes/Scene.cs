using System;
using SFML.Graphics;
using SFML.System;

namespace SimplyCode.SFML.Games.Scenes
{
    /// <summary>
    /// One screen of a game. Its Id is its class name, which change requests name as the target.
    /// </summary>
    public abstract class Scene : Drawable, IUpdatable, IDisposable
    {
        /// <summary>
        /// Raised when the scene asks the game to show another scene.
        /// </summary>
        public event Action<SceneChangeState> OnSceneChangeRequest;

        /// <summary>
        /// True while this is the game's current scene.
        /// </summary>
        public bool IsActive { get; set; }

        public string Id => GetType().Name;

        public abstract void Update(Time timeElapsed);

        public abstract void Draw(RenderTarget target, RenderStates states);

        /// <summary>
        /// Called when the scene becomes the current one, with the request that led to it.
        /// </summary>
        public abstract void Switched(SceneChangeState state);

        public abstract void Dispose();

        protected void RaiseOnSceneChangeRequest(SceneChangeState state)
        {
            OnSceneChangeRequest?.Invoke(state);
        }
    }
}
