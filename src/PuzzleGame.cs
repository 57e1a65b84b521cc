/*
 * Game root that sets up the window with a custom cursor, the cursor confined to the window, and
 * the clear color. It registers the scenes, with the main menu as the starting scene and the rest
 * added for later switching.
 */
using Puzzler.Scenes;
using Puzzler.Scenes.SinglePlayer;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;

namespace Puzzler
{
    public class PuzzleGame : ScenedGame
    {
        public PuzzleGame(RenderWindow existingWindow, IGameResources resources) 
            : base(existingWindow, resources)
        {
            var current = resources.GetTexture("MousePointer_Blank.png");
            // Pixels are copied to an image before the texture is disposed, because the Cursor is
            // built from raw pixels, with its hotspot at the top-left corner.
            var image = current.CopyToImage();
            current.Dispose();
            existingWindow.SetMouseCursor(new Cursor(image.Pixels, image.Size, new Vector2u(0,0)));
            existingWindow.SetMouseCursorGrabbed(true);
            ChangeClearColor(GraphicsConfig.CurrentClearColor);
        }

        public override void InitializeComponents()
        {
            var mainScene = new MainMenuScene(mWindow, mGameResources);
            AddCurrentScene(mainScene);

            var singlePlayer = new SinglePlayerScene(this, mWindow, mGameResources);
            AddScene(singlePlayer);

            var pauseGame = new PauseGameScene(mWindow, mGameResources);
            AddScene(pauseGame);

            var generatePuzzle = new GeneratePuzzleScene(mWindow, mGameResources);
            AddScene(generatePuzzle);

            var selectCustomPuzzle = new SelectPuzzleScene(mWindow, mGameResources);
            AddScene(selectCustomPuzzle);
            var selectPrepacked = new SelectPrepackPuzzleScene(mWindow, mGameResources, new Prepackaging.SimpePrepackager());
            AddScene(selectPrepacked);


        }

        protected override void Draw(RenderWindow window)
        {
            // The cursor is forced visible on every frame before the scenes draw.
            base.mWindow.SetMouseCursorVisible(true);
            base.Draw(window);
        }

        protected override void Update(SFML.System.Time elapsed)
        {
            base.Update(elapsed);
        }
    }
}
