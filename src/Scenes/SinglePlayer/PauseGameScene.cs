/*
 * Shows the pause screen for a running single-player puzzle, with continue, save and exit buttons.
 * The host must enter this scene with a PauseSceneState; Switched keeps its puzzle and transparent
 * image for the save button to write. Save stores those two values under the names "puzzle" and
 * "transparentImage" through the binary save builder. Continue requests the single-player scene
 * and exit requests the main menu, each naming this scene as the origin.
 */
using Puzzler.Behavior;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Extensions;
using SimplyCode.SFML.Games.Gui;
using SimplyCode.SFML.Games.Saving;
using SimplyCode.SFML.Games.Scenes;

namespace Puzzler.Scenes.SinglePlayer
{
    public class PauseGameScene : Scene
    {
        private readonly SpriteButton mContinueButton;

        private readonly SpriteButton mQuitPuzzleButton;
        private readonly SpriteButton mSaveForLaterButton;

        /// <summary>
        /// Replaced on every switch into this scene from the incoming PauseSceneState.
        /// </summary>
        private IDraggablePuzzle mCurrentPuzzle;

        private Sprite mTransparentImage;

        /// <summary>
        /// Each button gets its press handler here, and Dispose removes the same three before
        /// disposing the buttons.
        /// </summary>
        public PauseGameScene(Window parentWindow, IGameResources resources)
        {
            mContinueButton = ControlFactory.CreateSpriteButtonCentered(parentWindow, resources, "ButtonContinue.png", 150);
            
            mContinueButton.OnPress += ContinueButtonPress;

            mSaveForLaterButton = ControlFactory.CreateSpriteButtonCentered(parentWindow, resources, "ButtonSave.png", 300);
            mSaveForLaterButton.OnPress += SaveButtonPressed;
            
            mQuitPuzzleButton = ControlFactory.CreateSpriteButtonCentered(parentWindow, resources, "ButtonExit.png", 450);
            mQuitPuzzleButton.OnPress += ExitButtonPress;
        }

        public override void Draw(RenderTarget target, RenderStates states)
        {
            // Nothing is drawn while inactive, so the single-player scene's own drawing is not
            // overwritten.
            if (!IsActive) return;

            target.Clear(GraphicsConfig.LightBlue);

            target.Draw(mContinueButton, states);
            target.Draw(mSaveForLaterButton, states);
            target.Draw(mQuitPuzzleButton, states);
        }

        public override void Update(Time timeElapsed)
        {
            if(!IsActive) return;
            
            mContinueButton.Update(timeElapsed);
            mSaveForLaterButton.Update(timeElapsed);
            mQuitPuzzleButton.Update(timeElapsed);
        }
        
        private void ExitButtonPress()
        {
            RaiseOnSceneChangeRequest(new SceneChangeState<MainMenuScene, PauseGameScene>());
        }

        private void ContinueButtonPress()
        {
            RaiseOnSceneChangeRequest(new SceneChangeState<SinglePlayerScene, PauseGameScene>());
        }
        
        private void SaveButtonPressed()
        {
            // Begin starts the builder, each Save adds an entry under the given name, and Pack
            // completes it; the sprite is wrapped in an adapter rather than saved directly.
            BinaryFileSaveLoadArrange
                .Begin()
                .Save(mCurrentPuzzle, "puzzle")
                .Save(new SpriteEntitySerializationAdapter()
                {
                    Sprite = mTransparentImage
                }, "transparentImage")
                .Pack();

        }

        public override void Switched(SceneChangeState state)
        {
            // A direct cast throws InvalidCastException for any other state type, so this scene
            // can only be entered with a PauseSceneState.
            var pauseState = (PauseSceneState)state;

            mCurrentPuzzle = pauseState.CurrentPuzzle;
            mTransparentImage = pauseState.TransparentImage;
        }
        public override void Dispose()
        {
            mContinueButton.OnPress -= ContinueButtonPress;
            mContinueButton.Dispose();
            mSaveForLaterButton.OnPress -= SaveButtonPressed;
            mSaveForLaterButton.Dispose();
            mQuitPuzzleButton.OnPress -= ExitButtonPress;
            mQuitPuzzleButton.Dispose();
        }
    }

    /// <summary>
    /// The type arguments give this pause scene as the target and the single-player scene as the
    /// origin; the two properties carry the running game across the switch.
    /// </summary>
    public class PauseSceneState : SceneChangeState<PauseGameScene, SinglePlayerScene>
    {
        public IDraggablePuzzle CurrentPuzzle { get; set; }
        public Sprite TransparentImage { get; set; }
    }

}
