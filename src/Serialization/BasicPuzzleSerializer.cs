using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Puzzler.Behavior;

namespace Puzzler.Serialization
{
    public class BasicPuzzleSerializer : IPuzzleSerializer
    {
        public IDraggablePuzzle DeserializeFrom(Stream inputStream)
        {
            var formatter = new BinaryFormatter();
            return (DraggablePuzzle) formatter.Deserialize(inputStream);
        }

        public void SerializeInto(IDraggablePuzzle puzzle, Stream outputStream)
        {
            var formatter = new BinaryFormatter();
            formatter.Serialize(outputStream, puzzle);
        }
    }
}
