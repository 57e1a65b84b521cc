/*
 * Saves and loads a whole draggable puzzle with BinaryFormatter. Loading goes through a type
 * binder, and the result is cast to DraggablePuzzle, so any other root type throws
 * InvalidCastException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Puzzler.Behavior;

namespace Puzzler.Serialization
{
    public class BasicPuzzleSerializer : IPuzzleSerializer
    {
        public IDraggablePuzzle DeserializeFrom(Stream inputStream)
        {
            var formatter = new BinaryFormatter { Binder = new PuzzleTypesBinder() };
            return (DraggablePuzzle) formatter.Deserialize(inputStream);
        }

        public void SerializeInto(IDraggablePuzzle puzzle, Stream outputStream)
        {
            var formatter = new BinaryFormatter();
            formatter.Serialize(outputStream, puzzle);
        }

        /// <summary>
        /// Lets the formatter create only the game's own types, never another type that the stream
        /// names.
        /// </summary>
        private class PuzzleTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the type name is looked up, in DraggablePuzzle's assembly; assemblyName is
                // ignored. A name not found there yields null, which becomes the exception.
                return typeof(DraggablePuzzle).Assembly.GetType(typeName)
                       ?? throw new SerializationException($"{typeName} is not a puzzle type.");
            }
        }
    }
}
