/*
 * Runs the main menu: an animated puzzle background with play and exit buttons that are drawn and
 * updated only while the scene is active. The constructor loads two sounds and builds four sprite
 * buttons. It places them using quarters of the window size and attaches hover and press handlers,
 * which Dispose later detaches. Pressing play plays a sound and asks the scene host to switch to
 * the puzzle selection scene, naming this scene as the one being left. Pressing exit disposes the
 * scene and ends the process.
 */
using Puzzler.Scenes.Menus;
using Puzzler.Scenes.SinglePlayer;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Gui;
using SimplyCode.SFML.Games.Scenes;

namespace Puzzler.Scenes
{
	public class MainMenuScene : Scene
	{
		#region Public Methods

		/// <summary>
		/// The clear comes first so nothing from the previous frame remains; the background is
		/// drawn before the buttons so they stack on top of it.
		/// </summary>
		public override void Draw(RenderTarget target, RenderStates states)
		{
			if(!IsActive) return;

			target.Clear(GraphicsConfig.LightBlue);
			target.Draw(mBackground, states);
			target.Draw(mPlaySinglePlayerButton, states);
			target.Draw(mExitButton, states);
		}

		/// <summary>
		/// Skips every update while inactive, so the background animation and the buttons stay
		/// frozen when another scene is showing.
		/// </summary>
		public override void Update(Time timeElapsed)
		{
			if(!IsActive) return;

			mBackground.Update(timeElapsed);
			mPlaySinglePlayerButton.Update(timeElapsed);
			mExitButton.Update(timeElapsed);
		}

		/// <summary>
		/// The main menu reads nothing from the incoming change state.
		/// </summary>
		public override void Switched(SceneChangeState state)
		{
		}

		/// <summary>
		/// Detaches every handler added in the constructor so the buttons no longer call back into
		/// this scene, and releases the buttons and the background.
		/// </summary>
		public override void Dispose()
		{
			mPlaySinglePlayerButton.OnPress -= OnSinglePlayerGameButtonClick;

			mPlaySinglePlayerButton.OnHover -= OnHoverPlaySound;
			mPlayMultiPlayerButton.OnHover -= OnHoverPlaySound;
			mOptionsButton.OnHover -= OnHoverPlaySound;
			mExitButton.OnHover -= OnHoverPlaySound;

			mExitButton.OnPress -= OnExitPressed;

			mPlaySinglePlayerButton.Dispose();
			mPlayMultiPlayerButton.Dispose();
			mOptionsButton.Dispose();
			mExitButton.Dispose();
			mBackground.Dispose();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// The type arguments of the change state give the selection scene as the target and this
		/// scene as the origin.
		/// </summary>
		private void OnSinglePlayerGameButtonClick()
		{
			mOnPressSound.Play();

			RaiseOnSceneChangeRequest(
				new SceneChangeState<SelectPuzzleScene, MainMenuScene>());
		}

		/// <summary>
		/// One handler is shared by every button that plays the hover sound, so a single removal
		/// per button in Dispose is enough.
		/// </summary>
		private void OnHoverPlaySound()
		{
			mOnPlayHoverSound.Play();
		}

		/// <summary>
		/// Dispose runs before Environment.Exit(0), which ends the process with exit code zero; no
		/// code after this line runs.
		/// </summary>
		private void OnExitPressed()
		{
			mOnPressSound.Play();
			Dispose();
			System.Environment.Exit(0);
		}

		#endregion

		#region Private Fields

		/// <summary>
		/// Readonly so the instances that handlers are detached from in Dispose are the same ones
		/// they were attached to in the constructor.
		/// </summary>
		private readonly SpriteButton mPlaySinglePlayerButton;
		private readonly SpriteButton mPlayMultiPlayerButton;
		private readonly SpriteButton mOptionsButton;
		private readonly SpriteButton mExitButton;

		private readonly PuzzleBackground mBackground;

		private readonly Sound mOnPlayHoverSound;
		private readonly Sound mOnPressSound;

		#endregion

		#region Public Constructors

		public MainMenuScene(Window parentWindow, IGameResources resources)
		{
			mOnPlayHoverSound = resources.GetSound("buttonPress.ogg");
			mOnPressSound = resources.GetSound("buttonPing.ogg");

			// For an 800 by 600 window these are 200 and 150, placing the options button at (200,
			// 300) and the online button at (400, 150).
			float quarterWidth = (float)parentWindow.Size.X / 4;
			float quarterHeight = (float)parentWindow.Size.Y / 4;

			mPlaySinglePlayerButton = ControlFactory.CreateSpriteButtonCentered(parentWindow, resources, "ButtonPlay.png", 50);
			// Overrides whatever position the factory call gave, pinning the play button near the
			// top-left corner.
			mPlaySinglePlayerButton.Position = new Vector2f(20, 20);

			mOptionsButton = ControlFactory.CreateSpriteButtonCentered(parentWindow, resources, "ButtonSettings.png", 450);
			mOptionsButton.Position = new Vector2f(quarterWidth, quarterHeight*2);

			mPlayMultiPlayerButton = ControlFactory.CreateSpriteButtonCentered(parentWindow, resources, "ButtonPlayOnline.png", 250);
			mPlayMultiPlayerButton.Position = new Vector2f(quarterWidth * 2, quarterHeight);
			
			mExitButton = ControlFactory.CreateSpriteButtonCentered(parentWindow, resources, "ButtonExit.png", 650);
			// Reads the play button's position and bounds, so it must follow the play button's
			// placement. With play at y 20 and a height of 100, exit lands at y 150, leaving a
			// 30-pixel gap.
			mExitButton.Position = new Vector2f(20, mPlaySinglePlayerButton.Position.Y + mPlaySinglePlayerButton.Bounds.Height + 30);

			// Each subscription here has a matching removal in Dispose; adding one here without
			// removing it there leaves the button calling into a disposed scene.
			mPlaySinglePlayerButton.OnPress += OnSinglePlayerGameButtonClick;
			mPlaySinglePlayerButton.OnHover += OnHoverPlaySound;

			mPlayMultiPlayerButton.OnHover += OnHoverPlaySound;

			mOptionsButton.OnHover += OnHoverPlaySound;

			mExitButton.OnHover += OnHoverPlaySound;

			mExitButton.OnPress += OnExitPressed;

			mBackground = new PuzzleBackground((int)parentWindow.Size.X, (int)parentWindow.Size.Y, resources, 20);
		}

		#endregion
	}
}
