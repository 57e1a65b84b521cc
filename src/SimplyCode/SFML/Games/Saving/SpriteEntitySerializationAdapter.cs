/*
 * Lets the save system store a sprite under a key, handing the writing and reading to the sprite
 * stream extensions; loading replaces Sprite with the sprite read back.
 */
using System.IO;
using SFML.Graphics;
using SimplyCode.SFML.Games.Extensions;

namespace SimplyCode.SFML.Games.Saving
{
    /// <summary>
    /// Saves and loads a sprite as an entity.
    /// </summary>
    public class SpriteEntitySerializationAdapter : IEntitySerialization
    {
        public Sprite Sprite { get; set; }

        public void SerializeInto(Stream stream)
        {
            Sprite.SerializeInto(stream);
        }

        public void DeserializeFrom(Stream stream)
        {
            Sprite = stream.DeserializeSprite();
        }
    }
}
