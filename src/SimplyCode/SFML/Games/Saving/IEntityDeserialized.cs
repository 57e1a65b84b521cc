using System.IO;

namespace SimplyCode.SFML.Games.Saving
{
    /// <summary>
    /// An entity that reads itself back from a stream, in the order it was written.
    /// </summary>
    public interface IEntityDeserialized
    {
        void DeserializeFrom(Stream stream);
    }
}
