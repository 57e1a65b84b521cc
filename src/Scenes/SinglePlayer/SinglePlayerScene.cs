/*
 * Runs one single-player jigsaw session. Switched builds or restores the puzzle, a faint guide
 * image with a black frame, a hinting sprite and a DraggableViewController. Update and Draw then
 * use these without null checks, so Switched must run first. Puzzle events feed mStatistics;
 * completing the puzzle shows the statistics and starts a background task that adds fireworks
 * every three seconds while mHasFinished stays true. HUD messages and keys request the pause or
 * exit scene, add fireworks or toggle the guide image, and ResetPuzzle releases the per-puzzle
 * objects before a new puzzle and on Dispose.
 */
using Puzzler.Behavior;
using Puzzler.Graphics;
using Puzzler.Models;
using Puzzler.Models.Statistics;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.DebugHelpers;
using SimplyCode.SFML.Games.Gui;
using SimplyCode.SFML.Games.Saving;
using SimplyCode.SFML.Games.Scenes;
using System;
using SimplyCode.SFML.Games.Abstract;
using SFML.Audio;
using SFML.Graphics;
using SFML.System;
using SFML.Window;
using Puzzler.Scenes.SinglePlayer.Gui;
using Puzzler.Puzzlers;
using SimplyCode.SFML.Games.Graphics;
using SimplyCode.SFML.Games.Extensions;
using System.Threading.Tasks;
using SimplyCode.SFML.Games.CoreExtensions;
using System.Linq;

namespace Puzzler.Scenes.SinglePlayer
{
    public class SinglePlayerScene : PlayHUDScene
    {
        private const string PauseActionName = "Pause";
        private const string ExitActionName = "Exit";

        private readonly Random mRandom = new Random();

        private RenderWindow mParentWindow;
        private readonly IRenderedGame mRenderedGameInstance;

        private IViewController mViewController;
        private readonly IPuzzleFactory mPuzzlerFactory;

        private IDraggablePuzzle mPuzzle;
        private Sprite mTransparentPuzzleImage;
        private Sprite mTransparentPuzzleFrame;

        private HintingLocationSprite mHintingLocation;
        private readonly StatisticsDisplayGui mStatisticsDisplay;
        private bool mHasFinished;
        private bool mIsTransparentImageShown = true;
        private readonly PuzzleStatistics mStatistics = new PuzzleStatistics();
        private readonly FireWorkParticleSystem mFireworkParticleSystem = new FireWorkParticleSystem(0.2f);
        private readonly Sound mPieceCompleteSound;
        private readonly Sound mPuzzleCompleteSound;
        private readonly FPSCounter mCounter;

        private Task mGenerateFireworkTask;
        private readonly Shader mPuzzlePieceShader;
        private readonly IGameResources mResources;

        public SinglePlayerScene(IRenderedGame render, RenderWindow parentWindow, IGameResources resources) :
            base(new SinglePlayerHUD(render, parentWindow, resources))
        {
            mRenderedGameInstance = render;
            mParentWindow = parentWindow;
            mResources = resources;
            // The window's key event is unhooked in Dispose; KeyPressed still checks IsActive,
            // because the handler stays attached while other scenes are shown.
            parentWindow.KeyPressed += KeyPressed;

            mPieceCompleteSound = resources.GetSound("pieceComplete.ogg");
            mPuzzleCompleteSound = resources.GetSound("risingVictory.ogg");
            mPuzzlePieceShader = resources.GetShader("vertex.vert", "glowFrag.frag");

            var font = resources.GetFont("ARIAL.TTF");
            mPuzzlerFactory = new PuzzlerFactory(resources, mPuzzlePieceShader);
            mStatisticsDisplay = new StatisticsDisplayGui(mStatistics, font, Color.Black, Color.Black);
            mStatisticsDisplay.Position = new Vector2f(parentWindow.Size.X / 2 - 100, 200);

            mCounter = new FPSCounter(font);
            // Created but not started; OnPuzzleComplete starts it. The loop polls the clock and
            // adds fireworks each time three seconds have passed, and it ends once ResetPuzzle
            // sets mHasFinished to false.
            mGenerateFireworkTask = new Task(() =>
            {
                var spawnTime = TimeSpan.FromSeconds(3);
                var lastSpawnTime = DateTime.Now;
                while (mHasFinished)
                {
                    if (DateTime.Now - lastSpawnTime >= spawnTime)
                    {
                        lastSpawnTime = DateTime.Now;
                        AddFireworks();
                    }
                }
            });

            mHUD.GeneralNotification += HudNotificationEvent;
        }

        public override void Update(Time timeElapsed)
        {
            mStatisticsDisplay.Update(timeElapsed);
            mPuzzle.Update(timeElapsed);
            mViewController.Update(timeElapsed);
            mHintingLocation.Update(timeElapsed);
            mFireworkParticleSystem.Update(timeElapsed);
            mCounter.Update(timeElapsed);
            base.Update(timeElapsed);
        }

        public override void Draw(RenderTarget target, RenderStates states)
        {
            // Drawn back to front: the guide image (toggled with X), its frame, the pieces, the
            // fireworks and the hint marker. The statistics follow once the puzzle is finished,
            // then the FPS counter in debug mode, and base.Draw comes last so its output sits on
            // top.
            if (mIsTransparentImageShown)
            {
                target.Draw(mTransparentPuzzleImage, states);
            }

            target.Draw(mTransparentPuzzleFrame, states);
            target.Draw(mPuzzle, states);
            target.Draw(mFireworkParticleSystem, states);
            target.Draw(mHintingLocation, states);

            if (mHasFinished) target.Draw(mStatisticsDisplay, states);

            if (GlobalConfig.ShowDebug) target.Draw(mCounter, states);

            base.Draw(target, states);
        }

        /// <summary>
        /// ResetPuzzle disposes the controller as well; disposing it twice only unhooks its handler
        /// again.
        /// </summary>
        public override void Dispose()
        {
            // The reference is taken before ResetPuzzle, which sets the field to null; the
            // null-conditional covers a scene that never got a puzzle.
            var viewController = mViewController;
            ResetPuzzle();
            viewController?.Dispose();
            mParentWindow.KeyPressed -= KeyPressed;
            mParentWindow = null;
        }

        public override void Switched(SceneChangeState state)
        {
            //if we are coming from the pause scene, then we do not need to do anything. we simply draw the current puzzle
            if (state.RequesterSceneId == "PauseGameScene")
            {
                return;
            }

            // A switch requested by SelectPuzzleScene restores the saved puzzle, and any other
            // requester must pass a SelectedPuzzleSceneState, which generates a new one.
            // ResetPuzzle runs first in both cases, so the old puzzle, textures, controller and
            // fireworks are released.
            bool startNewPuzzle = state.RequesterSceneId == "SelectPuzzleScene";
            ResetPuzzle();

            if (startNewPuzzle)
            {
                using var pack = BinaryFileSaveLoadArrange.Begin();

                // With no save data a dialog is shown and the game goes back to the select-puzzle
                // screen, as there is no puzzle to play.
                if (!pack.CanUnpack())
                {
                    var font = mResources.GetFont("ARIAL.TTF");
                    MessageDialogWindow.Open(mParentWindow, font, "No save information", "", MessageDialogButtons.Ok);
                    RaiseOnSceneChangeRequest(new SceneChangeState<SelectPuzzleScene, SinglePlayerScene>());
                    return;
                }

                // The "puzzle" entry is restored as a DraggablePuzzle given the window and piece
                // shader, and "transparentImage" as a sprite adapter; both keys must match the
                // ones used when the data was saved.
                using var unpackedData = pack
                                   .Load<DraggablePuzzle>("puzzle",
                                       new object[] { mParentWindow, mPuzzlePieceShader })
                                   .Load<SpriteEntitySerializationAdapter>("transparentImage").Unpack();

                mPuzzle = unpackedData.Get<IDraggablePuzzle>("puzzle");
                mPuzzle.OnPuzzleComplete += OnPuzzleComplete;
                mPuzzle.OnPieceComplete += OnPieceComplete;
                mPuzzle.OnPieceMoved += OnPieceMoved;

                var adapter = unpackedData.Get<SpriteEntitySerializationAdapter>("transparentImage");
                mTransparentPuzzleImage = adapter.Sprite;
                // The frame is 20 pixels larger than the image and is placed 10 pixels up and to
                // the left, so the image sits 10 pixels inside it on every side; a 600 by 400
                // image gets a 620 by 420 frame.
                var width = (uint)mTransparentPuzzleImage.GetGlobalBounds().Width + 20;
                var height = (uint)mTransparentPuzzleImage.GetGlobalBounds().Height + 20;
                mTransparentPuzzleFrame = new Sprite(TextureFactory.CreateHollowTexture(width, height, Color.Black, 10));
                mTransparentPuzzleFrame.Position = new Vector2f(mTransparentPuzzleImage.Position.X-10, mTransparentPuzzleImage.Position.Y-10);
                // The hint cell size is the scaled size of piece [0, 0].
                var sample = mPuzzle.CurrentPuzzle[0, 0];
                mHintingLocation = new HintingLocationSprite(mPuzzle.CurrentPuzzle, new Vector2f(0, 0),
                    new Vector2f(sample.Width * sample.Scale.X, sample.Height * sample.Scale.Y), mPuzzle.CurrentPuzzle.Columns);
            }
            else
            {
                // The cast throws if the state is not a SelectedPuzzleSceneState.
                var selectPuzzleState = (SelectedPuzzleSceneState)state;
                GeneratePuzzle(selectPuzzleState);
            }


            // The controller is built after either branch because it needs the new mPuzzle;
            // statistics restart from zero even for a restored puzzle.
            mViewController = new DraggableViewController(mParentWindow, mPuzzle);
            mViewController.Reset();
            mStatistics.StartTime = DateTime.Now;
            mStatistics.TotalTimeSpent = TimeSpan.Zero;
            mStatistics.TotalPoints = 0;
            mStatistics.TotalPiecesMoved = 0;
            mStatistics.TotalPiecesPlaced = 0;
        }

        /// <summary>
        /// Picks a random point in one of four bands, each 800 pixels deep, around a rectangle of
        /// the given width and height at the origin: case 1 is above, 2 below, 3 left and the
        /// default (0) right. Random.Next excludes its upper bound, so for a 600 by 400 image case
        /// 2 gives x in [-800, 1400) and y in [400, 1200). Only the Width and Height of the bounds
        /// are used.
        /// </summary>
        private Vector2f GenerateRandomLocationForPiece(FloatRect size)
        {
            int minX, maxX, minY, maxY;
            switch (mRandom.Next(0, 4))
            {
                case 1:
                    minX = -800;
                    maxX = (int)size.Width + 800;
                    minY = -800;
                    maxY = 0;
                    break;
                case 2:
                    minX = -800;
                    maxX = (int)size.Width + 800;
                    minY = (int)size.Height;
                    maxY = minY + 800;
                    break;
                case 3:
                    minX = -800;
                    maxX = 0;
                    // minY takes minX's value of -800, so the left band spans the full height plus
                    // 800 above and below.
                    minY = minX;
                    maxY = (int)size.Height + 800;
                    break;
                default:
                    minX = (int)size.Width;
                    maxX = minX + 800;
                    minY = -800;
                    maxY = (int)size.Height + 800;
                    break;
            }

            var x = mRandom.Next(minX, maxX);
            var y = mRandom.Next(minY, maxY);
            return new Vector2f(x, y);
        }

        private void GeneratePuzzle(SelectedPuzzleSceneState selectPuzzleState)
        {
            var completePuzzleImage = new Image(selectPuzzleState.PictureFilePath);
            var viewBounds = new Vector2f(mParentWindow.Size.X, mParentWindow.Size.Y);

            var puzzleOptions = new PuzzlerOptions()
            {
                WidthPieces = selectPuzzleState.WidthPieces,
                HeightPieces = selectPuzzleState.HeightPieces,
                ViewBounds = viewBounds
            };

            // Must run before the loop below, which places pieces around mTransparentPuzzleImage's
            // bounds.
            GenerateTransparentImage(completePuzzleImage, viewBounds, selectPuzzleState.WidthPieces,
                selectPuzzleState.HeightPieces);

            var puzzle = mPuzzlerFactory.Generate(selectPuzzleState.GenerationType, completePuzzleImage, puzzleOptions);

            for (int i = 0; i < puzzle.Columns; i++)
            {
                for (int j = 0; j < puzzle.Rows; j++)
                {
                    PuzzlePiece piece = puzzle[i, j];
                    piece.Position = GenerateRandomLocationForPiece(mTransparentPuzzleImage.GetGlobalBounds());

                    // We change the logical bounds accordingly because the piece is initially set outside its
                    // intended location.
                    piece.GlobalLogicalBounds.X = piece.Position.X;
                    piece.GlobalLogicalBounds.Y = piece.Position.Y;
                }
            }

            mPuzzle = new DraggablePuzzle(mParentWindow, puzzle);
            mPuzzle.OnPuzzleComplete += OnPuzzleComplete;
            mPuzzle.OnPieceComplete += OnPieceComplete;
            mPuzzle.OnPieceMoved += OnPieceMoved;
            // The first piece's scaled size sets the hint cell size, and the column count comes
            // from the selection.
            var firstPiece = puzzle.First();
            mHintingLocation = new HintingLocationSprite(puzzle, new Vector2f(), new Vector2f(firstPiece.Width * firstPiece
                                                             .Scale.X, firstPiece.Height * firstPiece.Scale.Y),
                selectPuzzleState.WidthPieces);
        }

        private void GenerateTransparentImage(Image image, Vector2f viewBounds, int widthPieces, int heightPieces)
        {
            // Trims the image to a whole number of pieces each way using unsigned division; for
            // example, 1000 by 700 split 6 by 4 becomes 996 by 700, at 166 and 175 pixels per
            // piece.
            var newWidthPieceSize = image.Size.X / (uint)widthPieces;
            var newHeightPieceSize = image.Size.Y / (uint)heightPieces;
            var adjustedWidth = (uint)(newWidthPieceSize * widthPieces);
            var adjustedHeight = (uint)(newHeightPieceSize * heightPieces);
            using Image resizedImage = image.Resize(new Vector2u(adjustedWidth, adjustedHeight));

            // First make the image transparent.
            for (uint i = 0; i < resizedImage.Size.X; i++)
            {
                for (uint j = 0; j < resizedImage.Size.Y; j++)
                {
                    Color pixel = resizedImage.GetPixel(i, j);
                    // Every pixel's alpha is set to 80 of 255, so the guide is about 31% opaque
                    // whatever its original transparency.
                    pixel.A = 80;
                    resizedImage.SetPixel(i, j, pixel);
                }
            }

            mTransparentPuzzleImage = new Sprite(new Texture(resizedImage));
            mTransparentPuzzleImage.Transform.Translate(0, 0);

            uint widthSize = image.Size.X;
            // The mScale is set to (X, X) when the vie in initialized so there is no
            // need to specify the height of the image.
            var scale = viewBounds * ConfigurationConsts.PuzzleScale;
            // factor divides the untrimmed image width by the target width, viewBounds.X times
            // PuzzleScale. For example, with a target of 640 and an image 1000 wide, factor is
            // 1.5625 and the 996-pixel texture is drawn about 637 pixels wide.
            var factor = widthSize / scale.X;

            // We keep the image at same scale as the puzzle.
            mTransparentPuzzleImage.Scale /= factor;
            var width = (uint)mTransparentPuzzleImage.GetGlobalBounds().Width +20;
            var height = (uint)mTransparentPuzzleImage.GetGlobalBounds().Height + 20;
            mTransparentPuzzleFrame = new Sprite(TextureFactory.CreateHollowTexture(width, height, Color.Black, 10));
            mTransparentPuzzleFrame.Position = new Vector2f(mTransparentPuzzleImage.Position.X-10, mTransparentPuzzleImage.Position.Y-10);
        }

        private void KeyPressed(object sender, KeyEventArgs e)
        {
            // Keys act only while this scene is active. Home resets the view and requests the
            // pause scene with the current puzzle and guide image, F adds fireworks and X toggles
            // the guide image.
            if (IsActive && e.Code == Keyboard.Key.Home)
            {
                mViewController.Reset();
                RaiseOnSceneChangeRequest(new PauseSceneState()
                {
                    CurrentPuzzle = mPuzzle,
                    TransparentImage = mTransparentPuzzleImage
                });
            }
            else if (IsActive && e.Code == Keyboard.Key.F)
            {
                AddFireworks();
            }
            if(IsActive && e.Code == Keyboard.Key.X)
            {
                mIsTransparentImageShown = !mIsTransparentImageShown;
            }
        }

        private void OnPuzzleComplete()
        {
            // The elapsed time is fixed at completion, measured from the StartTime set in
            // Switched.
            mStatistics.TotalTimeSpent = DateTime.Now - mStatistics.StartTime;

            AddFireworks();

            // A Task can be started only once, so a finished firework task is replaced with a
            // fresh one. On the first completion the task built in the constructor has not started
            // yet and is used as is.
            if (mGenerateFireworkTask.IsCompleted)
            {
                mGenerateFireworkTask = new Task(() =>
                {
                    var spawnTime = TimeSpan.FromSeconds(3);
                    var lastSpawnTime = DateTime.Now;
                    while (mHasFinished)
                    {
                        if (DateTime.Now - lastSpawnTime >= spawnTime)
                        {
                            lastSpawnTime = DateTime.Now;
                            AddFireworks();
                        }
                    }
                });
            }

            // mHasFinished is set before Start, so the task's loop finds it true.
            mHasFinished = true;
            mGenerateFireworkTask.Start();
            mPuzzleCompleteSound.Play();
            mViewController.Reset();
        }

        private void OnPieceComplete(PuzzlePiece piece)
        {
            mPieceCompleteSound.Play();
            mStatistics.TotalPiecesPlaced++;
            // A placed piece scores 100 points, or 500 when it carries extra points.
            var score = 100 * (piece.IsExtraPoints ? 5 : 1);
            mStatistics.TotalPoints += score;
        }
        private void OnPieceMoved(PuzzlePiece obj)
        {
            mStatistics.TotalPiecesMoved++;
        }

        private void ResetPuzzle()
        {
            // Events are unhooked from the old puzzle so it no longer updates this scene's
            // statistics.
            if (mPuzzle != null)
            {
                mPuzzle.Dispose();
                mPuzzle.OnPuzzleComplete -= OnPuzzleComplete;
                mPuzzle.OnPieceComplete -= OnPieceComplete;
                mPuzzle.OnPieceMoved -= OnPieceMoved;
                mPuzzle = null;
            }

            if (mTransparentPuzzleImage != null)
            {
                // Each sprite's texture is disposed together with the sprite.
                mTransparentPuzzleImage.Texture.Dispose();
                mTransparentPuzzleImage.Dispose();
                mTransparentPuzzleImage = null;
            }

            if (mTransparentPuzzleFrame != null)
            {
                mTransparentPuzzleFrame.Texture.Dispose();
                mTransparentPuzzleFrame.Dispose();
                mTransparentPuzzleFrame = null;
            }

            if (mViewController != null)
            {
                mViewController.Reset();
                mViewController.Dispose();
                mViewController = null;
            }

            // Clearing mHasFinished ends the firework task's loop and hides the statistics; Clear
            // removes any remaining particles.
            mHasFinished = false;
            mFireworkParticleSystem.Clear();
        }

        private void AddFireworks()
        {
            // Adds 25 explosions of 50 particles each at random points within the window. The
            // firework task calls this too, so mRandom is locked while it is used.
            for (int i = 0; i < 25; i++)
            {
                int x, y;
                lock (mRandom)
                {
                    // Window sizes are cast to int and the upper bound is excluded, so every point
                    // lies inside the window.
                    x = mRandom.Next(0, (int)mParentWindow.Size.X);
                    y = mRandom.Next(0, (int)mParentWindow.Size.Y);
                }
                mFireworkParticleSystem.AddFireworkExplosion(new FireworkConfig
                {
                    CenterPosition = new Vector2f(x, y),
                    ExplosionParticles = 50
                });
            }
        }

        private void HudNotificationEvent(HudMessage obj)
        {
            // A hint request turns on the hinting sprite and returns without changing scenes or
            // resetting the view.
            if (obj.ActionName == "Hint")
            {
                mHintingLocation.IsActive = true;
                return;
            }

            SceneChangeState changeState;
            // Pause and any unknown action name both lead to the pause scene; Exit returns to
            // SelectPuzzleScene.
            switch (obj.ActionName)
            {
                case PauseActionName:
                    changeState = new PauseSceneState()
                    {
                        CurrentPuzzle = mPuzzle,
                        TransparentImage = mTransparentPuzzleImage
                    };
                    break;
                case ExitActionName:
                    changeState = new SceneChangeState<SelectPuzzleScene, SinglePlayerScene>();
                    break;
                default:
                    changeState = new PauseSceneState()
                    {
                        CurrentPuzzle = mPuzzle,
                        TransparentImage = mTransparentPuzzleImage
                    };
                    break;
            }

            RaiseOnSceneChangeRequest(changeState);
            mViewController.Reset();
        }
    }
}
