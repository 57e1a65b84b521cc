using System.Collections.Generic;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games.Abstract;
using SimplyCode.SFML.Games.Scenes;

namespace SimplyCode.SFML.Games
{
    /// <summary>
    /// A game made of scenes: only the current scene is updated and drawn, and a scene's change
    /// request makes the scene it names the current one.
    /// </summary>
    public abstract class ScenedGame : IRenderedGame
    {
        protected readonly RenderWindow mWindow;
        protected readonly IGameResources mGameResources;

        private readonly IDictionary<string, Scene> mScenes = new Dictionary<string, Scene>();
        private Color mClearColor = Color.Black;

        protected ScenedGame(RenderWindow window, IGameResources gameResources)
        {
            mWindow = window;
            mGameResources = gameResources;
            mWindow.Closed += (sender, e) => mWindow.Close();
        }

        /// <summary>
        /// The scene that is updated and drawn.
        /// </summary>
        public Scene CurrentScene { get; private set; }

        /// <summary>
        /// Creates and adds the scenes; GameLoop calls it before the first frame.
        /// </summary>
        public abstract void InitializeComponents();

        public void ChangeClearColor(Color color)
        {
            mClearColor = color;
        }

        /// <summary>
        /// Runs frames until the window closes.
        /// </summary>
        public void GameLoop()
        {
            InitializeComponents();
            var clock = new Clock();
            while (mWindow.IsOpen)
            {
                mWindow.DispatchEvents();
                Update(clock.Restart());
                Draw(mWindow);
                mWindow.Display();
            }
        }

        protected void AddScene(Scene scene)
        {
            mScenes.Add(scene.Id, scene);
            scene.OnSceneChangeRequest += ChangeScene;
        }

        protected void AddCurrentScene(Scene scene)
        {
            AddScene(scene);
            CurrentScene = scene;
            scene.IsActive = true;
        }

        protected virtual void Update(Time elapsed)
        {
            CurrentScene.Update(elapsed);
        }

        protected virtual void Draw(RenderWindow window)
        {
            window.Clear(mClearColor);
            window.Draw(CurrentScene);
        }

        private void ChangeScene(SceneChangeState state)
        {
            CurrentScene.IsActive = false;
            CurrentScene = mScenes[state.TargetSceneId];
            CurrentScene.IsActive = true;
            CurrentScene.Switched(state);
        }
    }
}
