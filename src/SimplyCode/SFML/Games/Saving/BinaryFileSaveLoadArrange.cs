using System;
using System.Collections.Generic;
using System.IO;

namespace SimplyCode.SFML.Games.Saving
{
    /// <summary>
    /// Arranges entities saved under keys into one binary save file, and loads them back from it.
    /// </summary>
    public class BinaryFileSaveLoadArrange : IDisposable
    {
        /// <summary>
        /// The save file, in the working folder.
        /// </summary>
        public const string SaveFileName = "puzzle.save";

        private readonly IDictionary<string, byte[]> mSaved = new Dictionary<string, byte[]>();
        private readonly IList<(string key, Type type, object[] constructorArguments)> mToLoad =
            new List<(string, Type, object[])>();

        private BinaryFileSaveLoadArrange()
        {
        }

        public static BinaryFileSaveLoadArrange Begin()
        {
            return new BinaryFileSaveLoadArrange();
        }

        public BinaryFileSaveLoadArrange Save(IEntitySerialized entity, string key)
        {
            using var stream = new MemoryStream();
            entity.SerializeInto(stream);
            mSaved[key] = stream.ToArray();
            return this;
        }

        /// <summary>
        /// Writes every saved entity into the save file, replacing what it held.
        /// </summary>
        public void Pack()
        {
            using var writer = new BinaryWriter(File.Create(SaveFileName));
            writer.Write(mSaved.Count);
            foreach (var pair in mSaved)
            {
                writer.Write(pair.Key);
                writer.Write(pair.Value.Length);
                writer.Write(pair.Value);
            }
        }

        public bool CanUnpack()
        {
            return File.Exists(SaveFileName);
        }

        /// <summary>
        /// Asks for the entity under key to be made as a T from the constructor arguments and read
        /// back when Unpack runs.
        /// </summary>
        public BinaryFileSaveLoadArrange Load<T>(string key, object[] constructorArguments = null)
            where T : IEntityDeserialized
        {
            mToLoad.Add((key, typeof(T), constructorArguments));
            return this;
        }

        public UnpackedEntities Unpack()
        {
            using (var reader = new BinaryReader(File.OpenRead(SaveFileName)))
            {
                var count = reader.ReadInt32();
                for (var i = 0; i < count; i++)
                {
                    var key = reader.ReadString();
                    mSaved[key] = reader.ReadBytes(reader.ReadInt32());
                }
            }

            var unpacked = new UnpackedEntities();
            foreach (var (key, type, constructorArguments) in mToLoad)
            {
                var entity = (IEntityDeserialized)Activator.CreateInstance(type, constructorArguments);
                using (var stream = new MemoryStream(mSaved[key]))
                {
                    entity.DeserializeFrom(stream);
                }
                unpacked.Add(key, entity);
            }

            return unpacked;
        }

        public void Dispose()
        {
            mSaved.Clear();
            mToLoad.Clear();
        }
    }

    /// <summary>
    /// The entities read back from a save file, by key.
    /// </summary>
    public class UnpackedEntities : IDisposable
    {
        private readonly IDictionary<string, IEntityDeserialized> mEntities = new Dictionary<string, IEntityDeserialized>();

        public T Get<T>(string key)
        {
            return (T)mEntities[key];
        }

        internal void Add(string key, IEntityDeserialized entity)
        {
            mEntities.Add(key, entity);
        }

        public void Dispose()
        {
            mEntities.Clear();
        }
    }
}
