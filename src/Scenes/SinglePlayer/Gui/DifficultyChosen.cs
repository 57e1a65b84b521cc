/*
 * Holds a difficulty name and its piece grid; ToString gives, for example, "Easy (12)" for 4 by 3
 * pieces.
 */
namespace Puzzler.Scenes.SinglePlayer.Gui
{
    public class DifficultyChosen
    {
        public int WidthPieces { get; set; }
        public int HeightPieces { get; set; }
        public string Difficulty { get; set; }

        public override string ToString()
        {
            return $"{Difficulty} ({WidthPieces * HeightPieces})";
        }
    }
}
