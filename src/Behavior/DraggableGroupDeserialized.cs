/*
 * Saves and restores a DraggableGroup as a 32-bit piece count followed by one 32-bit piece index
 * per member, in the group's enumeration order. Draggables must be set before DeserializeFrom is
 * called, because each stored index is looked up there and re-added, which re-subscribes that
 * piece to the new group's drag handling.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;
using SimplyCode.SFML.Games.Saving;

namespace Puzzler.Behavior
{
    public class DraggableGroupDeserialized : IEntityDeserialized
    {
        public IEnumerable<DragablePuzzlePiece> Draggables { get; set; }
        public DraggableGroup Result { get; private set; }        

        public void DeserializeFrom(Stream stream)
        {
            // The reader is never disposed, so the stream stays open for the caller's later reads.
            BinaryReader reader = new BinaryReader(stream);

            int pieces = reader.ReadInt32();
            Result = new DraggableGroup();

            for(int i = 0; i < pieces; i++)
            {
                int index = reader.ReadInt32();
                // First throws if no piece in Draggables carries this index.
                DragablePuzzlePiece rightPiece = Draggables.First(d => d.Index == index);
                Result.Add(rightPiece);
            }
        }
    }

    public class DraggableGroupSerialized : IEntitySerialized
    {
        public DraggableGroup Group { get; set; }
        public void SerializeInto(Stream stream)
        {
            BinaryWriter writer = new BinaryWriter(stream);

            // Determine group count and save it
            int number = Group.Count();
            writer.Write(number);

            // Save each dragged piece's index
            foreach(DragablePuzzlePiece piece in Group)
                writer.Write(piece.Index);
        }
    }
}
