/*
 * Carries the setup choices (image path, piece counts across and down, and generator type) into
 * the single-player scene.
 */
using Puzzler.Puzzlers;
using SimplyCode.SFML.Games.Scenes;

namespace Puzzler.Scenes.SinglePlayer
{
	public class SelectedPuzzleSceneState : SceneChangeState<SinglePlayerScene, GeneratePuzzleScene>
	{
		public string PictureFilePath { get; set; }
		public int WidthPieces { get; set; }
		public int HeightPieces { get; set; }
		
		public PuzzleGeneratorType GenerationType { get; set; }
	}
}
