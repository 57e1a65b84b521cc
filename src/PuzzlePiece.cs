/*
 * Wraps one sprite of the puzzle with an index, a drawing order, a logical hit rectangle and a
 * sparkle particle effect. The rectangle's size comes from the sprite's global bounds when the
 * sprite is set. Its position is recomputed on each Draw from the sprite position plus
 * BoundsPosition, so hit tests lag until the piece has been drawn once after moving. The particle
 * effect is rebuilt whenever the sprite changes and is drawn and updated only while IsExtraPoints
 * is set.
 */
using System;
using System.IO;
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.Extensions;
using SimplyCode.SFML.Games.ParticleSystem;
using SimplyCode.SFML.Games.Saving;

namespace Puzzler
{
    public class PuzzlePiece : IUpdatable, Drawable, IDisposable, IEntitySerialization
    {
        private Sprite mUnderlying;
        private SpawnerParticleSystem mSpawnerParticleEffect; //particles




        /// <summary>
        /// Leaves the sprite and particle effect null, so DeserializeFrom or SetSprite must run
        /// before any other member is used.
        /// </summary>
        public PuzzlePiece()
        {
        }

        public PuzzlePiece(Sprite sprite)
        {
            mUnderlying = sprite;
            var globalSize = sprite.GetGlobalBounds();
            GlobalLogicalBounds = new Rectangle()
            {
                X = sprite.Position.X,
                Y = sprite.Position.Y,
                Width = globalSize.Width,
                Height = globalSize.Height
            };

            CreateSpawnerParticleEffect();
        }

        public int Index { get; set; }
        public int DrawingOrderIndex { get; set; }
        public Rectangle GlobalLogicalBounds { get; set; }
        
        public Vector2f BoundsPosition { get; set; }
        public Transform Transform => mUnderlying.Transform;

        public float Rotation
        {
            get => mUnderlying.Rotation;
            set => mUnderlying.Rotation = value;
        }

        public Vector2f Scale
        {
            get => mUnderlying.Scale;
            set => mUnderlying.Scale = value;
        }

        public Vector2f Origin
        {
            get => mUnderlying.Origin;
            set => mUnderlying.Origin = value;
        }

        public virtual Vector2f Position
        {
            get => mUnderlying.Position;
            set => mUnderlying.Position = value;
        }

        /// <summary>
        /// Texture size in pixels, not the scaled on-screen size.
        /// </summary>
        public float Width => mUnderlying.Texture.Size.X;
        public float Height => mUnderlying.Texture.Size.Y;

        public Texture Texture => mUnderlying.Texture;

        public bool ShouldOutline { get; set; }



        public bool IsExtraPoints { get; set; }


        public virtual void SetSprite(Sprite sprite)
        {
            mUnderlying = sprite;
            var globalSize = sprite.GetGlobalBounds();
            GlobalLogicalBounds = new Rectangle()
            {
                X = sprite.Position.X,
                Y = sprite.Position.Y,
                Width = globalSize.Width,
                Height = globalSize.Height
            };

            CreateSpawnerParticleEffect();
        }

        public virtual void Draw(RenderTarget target, RenderStates states)
        {
            GlobalLogicalBounds.X = Position.X + BoundsPosition.X;
            GlobalLogicalBounds.Y = Position.Y + BoundsPosition.Y;

            UpdateSpawnerParticleEffectPosition();
            target.Draw(mUnderlying, states);

            if (GlobalConfig.ShowDebug)
            {
                // A green dot of radius 10 marks the top-left corner of the logical bounds.
                var point = new CircleShape(10f);
                point.FillColor = Color.Green;
                point.Position = new Vector2f(GlobalLogicalBounds.X, GlobalLogicalBounds.Y);
                point.Draw(target, states);
            }

            // Particles are drawn after the sprite, so they appear over it.
            if(IsExtraPoints)
                mSpawnerParticleEffect.Draw(target, states);
        }

        public void Dispose()
        {
            mUnderlying.Dispose();
            mUnderlying = null;
        }

        /// <summary>
        /// Fields are written in the order DeserializeFrom reads them back. ShouldOutline and
        /// IsExtraPoints are not written, so they come back false after loading.
        /// </summary>
        public void SerializeInto(Stream stream)
        {
            var writer = new BinaryWriter(stream);

            writer.Write(Index);
            writer.Write(DrawingOrderIndex);
            GlobalLogicalBounds.SerializeInto(stream);
            BoundsPosition.SerializeInto(stream);
            mUnderlying.SerializeInto(stream);


        }

        public void DeserializeFrom(Stream stream)
        {
            var reader = new BinaryReader(stream);

            Index = reader.ReadInt32();
            DrawingOrderIndex = reader.ReadInt32();
            GlobalLogicalBounds = RectangleExtensions.DeserializeRectangle(stream);
            BoundsPosition = Vector2fExtensions.DeserializeVector2f(stream);
            mUnderlying = SpriteExtensions.DeserializeSprite(stream);

            // The effect is not stored, so it is rebuilt from the loaded sprite and bounds.
            CreateSpawnerParticleEffect();
        }

        public void Update(Time timeElapsed)
        {
            if(IsExtraPoints)
                mSpawnerParticleEffect.Update(timeElapsed);
        }

        private void CreateSpawnerParticleEffect()
        {
            var globalBounds = mUnderlying.GetGlobalBounds();

            mSpawnerParticleEffect = SparkleParticleSystem.Create(200, 50, 4);
            // The spawn spread is half the sprite's on-screen width, and the move time grows with
            // height: a sprite 100 units tall gives 120 ms.
            mSpawnerParticleEffect.SpawnPointDelta = (int) globalBounds.Width / 2;
            mSpawnerParticleEffect.Move = TimeSpan.FromMilliseconds(globalBounds.Height * 1.2f);
            // Negative y moves particles upward, since SFML's y axis points down.
            mSpawnerParticleEffect.Velocity = new Vector2f(0, -150);

            UpdateSpawnerParticleEffectPosition();
        }

        private void UpdateSpawnerParticleEffectPosition()
        {
            // Spawns at the centre of the bounds; for example, X 10 with Width 100 gives 60.
            mSpawnerParticleEffect.SpawnPoint = new Vector2f(GlobalLogicalBounds.X + GlobalLogicalBounds.Width / 2f,
                GlobalLogicalBounds.Y + GlobalLogicalBounds.Height / 2f);
        }
    }
}
