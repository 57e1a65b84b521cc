using System.IO;

namespace SimplyCode.SFML.Games.Saving
{
    /// <summary>
    /// An entity that writes itself into a stream.
    /// </summary>
    public interface IEntitySerialized
    {
        void SerializeInto(Stream stream);
    }
}
