/*
 * Shows the single-player puzzle menu. Four buttons stacked down the left edge each raise a scene
 * change request: generate a new puzzle, pick a prepackaged one, load a save, or go back to the
 * main menu. Loading first checks that a save can be unpacked, and when none can it shows a
 * message dialog instead of changing scenes. The constructor wires the press handlers that Dispose
 * later unhooks.
 */
using System.Collections.Generic;
using Puzzler.Puzzlers;
using Puzzler.Scenes.Menus;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Gui;
using SimplyCode.SFML.Games.Saving;
using SimplyCode.SFML.Games.Scenes;

namespace Puzzler.Scenes.SinglePlayer
{
    public class SelectPuzzleScene: Scene
    {
        private SpriteButton mButtonGenerateNew;
        private SpriteButton mButtonPickPackaged;
        private SpriteButton mButtonLoadSaved;
        private SpriteButton mButtonReturn;

        private readonly PuzzleBackground mBackground;
        private readonly IList<Sprite> mPuzzlesToSelect = new List<Sprite>();

        /// <summary>
        /// Kept for the message dialog that opens when there is no save.
        /// </summary>
        private RenderWindow mParentWindow;
        /// <summary>
        /// Used to fetch the dialog's font at the moment of the press.
        /// </summary>
        private IGameResources mResources;

        public SelectPuzzleScene(RenderWindow parentWindow, IGameResources resources)
        {
            var xCenter = parentWindow.Size.X / 2;
            this.mParentWindow = parentWindow;
            this.mResources = resources;

            var font = resources.GetFont(GraphicsConfig.FontName);

            var textureGenerateButton = resources.GetTexture("buttonGenerateNew.png");
            this.mButtonGenerateNew = new SpriteButton(textureGenerateButton, parentWindow)
            {
                Position = new Vector2f(20, 20)
            };
            this.mButtonGenerateNew.OnPress += AddNewPressed;

            var textureChooseButton = resources.GetTexture("ButtonPickNew.png");
            // Each button below the first sits at X 20, 30 pixels under the bottom of the one
            // above it. With a first Y of 20 and an 80-pixel-tall first button, the second starts
            // at 130.
            this.mButtonPickPackaged = new SpriteButton(textureChooseButton, parentWindow)
            {
                Position = new Vector2f(20, this.mButtonGenerateNew.Position.Y + this.mButtonGenerateNew.Bounds.Height + 30)
            };
            this.mButtonPickPackaged.OnPress += ChoosePressed;

            var textureLoadButton = resources.GetTexture("ButtonLoadSaved.png");
            this.mButtonLoadSaved = new SpriteButton(textureLoadButton, parentWindow)
            {
                Position = new Vector2f(20, this.mButtonPickPackaged.Position.Y + this.mButtonPickPackaged.Bounds.Height + 30)
            };
            this.mButtonLoadSaved.OnPress += LoadSavedButtonPressed;

            var textureReturnButton = resources.GetTexture("ButtonReturn.png");
            this.mButtonReturn = new SpriteButton(textureReturnButton, parentWindow)
            {
                Position = new Vector2f(20, this.mButtonLoadSaved.Position.Y + this.mButtonLoadSaved.Bounds.Height + 30)
            };
            this.mButtonReturn.OnPress += ReturnButtonPressed;
            
            // The background is animated in Update and drawn over the flat colour in Draw.
            mBackground = new PuzzleBackground((int)parentWindow.Size.X, (int)parentWindow.Size.Y, resources, 35);
        }
        
        private void AddNewPressed()
        {
            this.RaiseOnSceneChangeRequest(new SceneChangeState<GeneratePuzzleScene, SelectPuzzleScene>());
        }

        private void ChoosePressed()
        {
            this.RaiseOnSceneChangeRequest(new SceneChangeState<SelectPrepackPuzzleScene, SelectPuzzleScene>());
        }
        
        private void ReturnButtonPressed()
        {
            // Unlike the other requests, this one names its target by string and passes this
            // scene's Id as the source.
            this.RaiseOnSceneChangeRequest(new SceneChangeState(nameof(MainMenuScene), this.Id));
        }

        private void LoadSavedButtonPressed()
        {
            // The using block disposes the save manager on both the early return and the scene
            // change path.
            using (var saveFileManager = BinaryFileSaveLoadArrange.Begin())
            {
                if (!saveFileManager.CanUnpack())
                {
                    var font = this.mResources.GetFont("ARIAL.TTF");
                    //there are no loads!  Quit.
                    MessageDialogWindow.Open(this.mParentWindow,
                        font,
                        "No save information",
                        "Load doesn't exist",
                        MessageDialogButtons.Ok);
                    return;
                }
                // The scene change is requested while the manager is still open; it is disposed
                // after the request returns.
                this.RaiseOnSceneChangeRequest(new SceneChangeState<SinglePlayerScene, SelectPuzzleScene>());
            }
        }
        
        public override void Draw(RenderTarget target, RenderStates states)
        {
            // Clearing first gives a flat backing colour. The buttons are drawn last so they sit
            // on top of the background.
            target.Clear(new Color(251, 216, 255));
            target.Draw(this.mBackground, states);
            target.Draw(this.mButtonReturn, states);
            target.Draw(this.mButtonGenerateNew, states);
            target.Draw(this.mButtonPickPackaged, states);
            target.Draw(this.mButtonLoadSaved, states);
        }

        public override void Update(Time timeElapsed)
        {
            // Only the background and the four buttons receive time; the scene has no other
            // per-frame state.
            this.mBackground.Update(timeElapsed);
            this.mButtonReturn.Update(timeElapsed);
            this.mButtonPickPackaged.Update(timeElapsed);
            this.mButtonGenerateNew.Update(timeElapsed);
            this.mButtonLoadSaved.Update(timeElapsed);
        }

        public override void Switched(SceneChangeState state)
        {

        }

        public override void Dispose()
        {
            // Each button's press handler is unhooked and the button disposed. The background is
            // disposed, but its reference is kept because the field is readonly.
            this.mButtonReturn.OnPress -= ReturnButtonPressed;
            this.mButtonReturn.Dispose();
            this.mButtonReturn = null;
            this.mButtonPickPackaged.OnPress -= ChoosePressed;
            this.mButtonPickPackaged.Dispose();
            this.mButtonPickPackaged = null;
            this.mButtonGenerateNew.Dispose();
            this.mButtonGenerateNew.OnPress -= AddNewPressed;
            this.mButtonGenerateNew = null;
            this.mButtonLoadSaved.OnPress -= LoadSavedButtonPressed;
            this.mButtonLoadSaved.Dispose();
            this.mButtonLoadSaved = null;
            this.mBackground.Dispose();
        }
    }
}
