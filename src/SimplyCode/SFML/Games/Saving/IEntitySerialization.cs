namespace SimplyCode.SFML.Games.Saving
{
    /// <summary>
    /// An entity that can be both saved and loaded.
    /// </summary>
    public interface IEntitySerialization : IEntitySerialized, IEntityDeserialized
    {
    }
}
