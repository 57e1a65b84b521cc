/*
 * Builds the puzzle setup screen, where the player picks an image file, a piece type and a
 * difficulty before starting a single-player game. The play button's factory-centred position is
 * the anchor for laying out every other control, and only afterwards is Play itself shifted.
 * Pressing Play checks that the chosen file exists, then raises a SelectedPuzzleSceneState
 * carrying the path, the piece counts and the generation type. Return, or the End key, requests
 * the main menu. Both paths clear the selected file so the next visit starts empty.
 */
using System.IO;
using Puzzler.Scenes.Menus;
using Puzzler.Scenes.SinglePlayer.Gui;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Gui;
using SimplyCode.SFML.Games.Scenes;


namespace Puzzler.Scenes.SinglePlayer
{
	public class GeneratePuzzleScene : Scene
	{
		public static readonly string Id = "GeneratePuzzleScene";

		private TextButton mPlayButton;
		private TextButton mReturnToMenuButton;
		private SelectFileTextBox mSelectImageControl;
		private DifficultySelect mDifficultySelection;
		private PuzzleTypeSelector mTypeSelector;

		private PuzzleBackground mBackground;
		#region Constructor

		public GeneratePuzzleScene(RenderWindow parentWindow, IGameResources resources)
		{
			mPlayButton = ControlFactory.CreateTextButtonCentered(parentWindow, resources, "Play", 100);
			mPlayButton.OnPress += PlayButtonPressed;

			mReturnToMenuButton = ControlFactory.CreateTextButtonCentered(parentWindow, resources, "Return", 100);
			mReturnToMenuButton.OnPress += OnReturnToMenuPressed;
			
			var loadFileBox = resources.GetTexture("LoadButton.png");

			// Captured before Play is moved, so layout is relative to the factory position. With
			// basePos (350, 100), the file box goes to (250, 200), the type selector to (300,
			// 300), difficulty to (350, 400), Return to (350, 700), and Play moves to (300, 100).
			var basePos = mPlayButton.Position;
			var texture = resources.GetTexture("SelectFileIcon.png");
			var font = resources.GetFont("ARIAL.TTF");
			// The accepted extensions and whether the Windows file dialog is used both come from
			// GlobalConfig.
			mSelectImageControl = new SelectFileTextBox(parentWindow, texture, font, new Vector2f(basePos.X - 100, basePos.Y + 100),GlobalConfig.SupportedImageFormats){UseWindowsFileSelection  = GlobalConfig.UseWindowsFileSelection};

			var topMidPoint = new Vector2f(basePos.X - 50, basePos.Y + 200);
			mTypeSelector = new PuzzleTypeSelector(topMidPoint, parentWindow, resources);
			mDifficultySelection = new DifficultySelect(parentWindow, resources);
			mDifficultySelection.Position = new Vector2f(basePos.X, basePos.Y + 300);
			mReturnToMenuButton.Position = new Vector2f(basePos.X, basePos.Y + 600);
			mPlayButton.Position = new Vector2f(basePos.X-50, basePos.Y);

			mBackground = new PuzzleBackground((int)parentWindow.Size.X, (int)parentWindow.Size.Y, resources, 35);
		}

		#endregion Constructor

		#region Public Methods

		//Event handler on the load Button being clicked.
		private void LoadButtonPressed()
		{
			// The change state names the selection scene as the target and this scene as the
			// origin.
			RaiseOnSceneChangeRequest(new SceneChangeState<SelectPuzzleScene, GeneratePuzzleScene>());
		}

		private void OnReturnToMenuPressed()
		{
			RaiseOnSceneChangeRequest(new SceneChangeState<MainMenuScene, GeneratePuzzleScene>());
			// Cleared after the request, so coming back later shows no stale file.
			mSelectImageControl.SelectedFile = string.Empty;
		}

		/// <summary>
		/// Controls are drawn in this order over the background, so later ones appear on top where
		/// they overlap.
		/// </summary>
		public override void Draw(RenderTarget target, RenderStates states)
		{
			if(!IsActive) return;

			target.Clear(GraphicsConfig.LightBlue);
			target.Draw(mBackground, states);
			target.Draw(mPlayButton, states);
			target.Draw(mSelectImageControl, states);
			target.Draw(mDifficultySelection, states);
			target.Draw(mTypeSelector, states);
			target.Draw(mReturnToMenuButton, states);
		}

		public override void Update(Time timeElapsed)
		{
			if(!IsActive) return;
			// Polled on every active frame, so holding End raises a return request each frame
			// until the key is released or the scene goes inactive.
			if (Keyboard.IsKeyPressed(Keyboard.Key.End))
			{
				OnReturnToMenuPressed();
			}

			mBackground.Update(timeElapsed);
			
			mPlayButton.Update(timeElapsed);

			mSelectImageControl.Update(timeElapsed);

			mDifficultySelection.Update(timeElapsed); 
			mTypeSelector.Update(timeElapsed);

			mReturnToMenuButton.Update(timeElapsed);
		}

		public override void Switched(SceneChangeState state)
		{
		}

		/// <summary>
		/// Nulls each field after disposing it, so the scene must not be drawn, updated or disposed
		/// again afterwards.
		/// </summary>
		public override void Dispose()
		{
			mPlayButton.Dispose();
			mPlayButton = null;

			mReturnToMenuButton.Dispose();
			mReturnToMenuButton = null;

			mSelectImageControl.Dispose();
			mSelectImageControl = null;

			mDifficultySelection.Dispose();
			mDifficultySelection = null;

			mTypeSelector.Dispose();
			mTypeSelector = null;

			mBackground.Dispose();
			mBackground = null;
		}


		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// File.Exists returns false for a null, empty or missing path, so Play does nothing until
		/// an existing file has been chosen.
		/// </summary>
		private void PlayButtonPressed()
		{
			if (!File.Exists(mSelectImageControl.SelectedFile)) return;

			// The difficulty and type are read at the moment of the press, so whatever the
			// selectors show then is what the game receives.
			RaiseOnSceneChangeRequest(new SelectedPuzzleSceneState
			{
				PictureFilePath = mSelectImageControl.SelectedFile,
				WidthPieces = mDifficultySelection.Chosen.WidthPieces,
				HeightPieces = mDifficultySelection.Chosen.HeightPieces,
				GenerationType = mTypeSelector.ChosenPieceType
			});



			// Reset only after a successful request; a rejected press keeps the current selection.
			mSelectImageControl.SelectedFile = string.Empty;
		}

		#endregion Private Methods
	}
}
