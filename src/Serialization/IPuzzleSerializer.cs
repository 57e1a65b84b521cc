/*
 * Writes a draggable puzzle into a stream and reads one back from a stream.
 */
using System.IO;
using Puzzler.Behavior;

namespace Puzzler.Serialization
{
    public interface IPuzzleSerializer
    {
        void SerializeInto(IDraggablePuzzle puzzle, Stream outputStream);
        IDraggablePuzzle DeserializeFrom(Stream inputStream);
    }
}
