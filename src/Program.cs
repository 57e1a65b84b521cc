/*
 * Entry point that builds default settings and reads the stored settings. It opens either a
 * fullscreen window at desktop resolution or a borderless window at the configured size, then
 * hands control to PuzzleGame.GameLoop. A window-level key handler lets F10 switch debug drawing
 * whichever scene is active.
 */
using System;
using SFML.Graphics;
using SFML.Window;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.CoreExtensions.Configuration;
using SimplyCode.SFML.Games.DebugHelpers;
using SimplyCode.SFML.Games.ParticleSystem;

namespace Puzzler
{
    public static class Program
    {
        private static Configuration.PuzzleGlobalSettings DefaultSettings;

        /// <summary>
        /// STAThread puts the main thread in a single-threaded apartment, which Windows file
        /// dialogs require.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            DefaultSettings = new Configuration.PuzzleGlobalSettings()
            {
                UseWindowsFileSelection = true,
                FullScreen = false,
                ResolutionWidth = 1200,
                ResolutionHeight = 800,
            };

            var settings = new ApplicationSettings<Configuration.PuzzleGlobalSettings>();
            settings.SetDefault(DefaultSettings);
            var loadedSettings = settings.Get();

            var windowTitle = "Puzzler";
            VideoMode videoMode;
            Styles windowOptions;
            if (loadedSettings.FullScreen)
            {
                videoMode = new VideoMode(VideoMode.DesktopMode.Width, VideoMode.DesktopMode.Height);
                windowOptions = Styles.Fullscreen;
            }
            else
            {
                videoMode = new VideoMode(loadedSettings.ResolutionWidth, loadedSettings.ResolutionHeight);
                windowOptions = Styles.None;
            }

            GlobalConfig.UseWindowsFileSelection = loadedSettings.UseWindowsFileSelection;
            var window = new RenderWindow(videoMode, windowTitle, windowOptions);
            // Hooked on KeyReleased, so F10 flips ShowDebug once per release instead of repeating
            // while the key is held.
            window.KeyReleased += OnKeyPressGlobalActions;
            window.SetFramerateLimit(60);

            var game = new PuzzleGame(window, new FileGameResources("Resources"));
            game.GameLoop();
        }

        private static void OnKeyPressGlobalActions(object sender, KeyEventArgs e)
        {
            if (e.Code == Keyboard.Key.F10)
            {
                GlobalConfig.ShowDebug = !GlobalConfig.ShowDebug;
            }
        }

    }
}
