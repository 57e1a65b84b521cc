namespace SimplyCode.SFML.Games.Gui
{
    /// <summary>
    /// Names the action a heads-up display asks for.
    /// </summary>
    public class HudMessage
    {
        public string ActionName { get; set; }
    }
}
