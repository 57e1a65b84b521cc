/*
 * Fills a menu screen with drifting puzzle-piece sprites. The constructor makes one
 * RotatingParticle per piece, gives it a random position, speed and direction, and adds it to a
 * RandomFloatingParticles system. Update advances that system by the elapsed time, and Draw
 * renders it with the caller's states.
 */
using SFML.Graphics;
using SFML.System;
using SimplyCode.SFML.Games;
using SimplyCode.SFML.Games.ParticleSystem;
using System;
using System.Collections.Generic;

namespace Puzzler.Scenes.Menus
{
    public class PuzzleBackground : Drawable, IUpdatable, IDisposable
    {
        private readonly List<Texture> mTextures;

        private RandomFloatingParticles mParticles;
        private readonly Random mRandom = new Random();

        public PuzzleBackground(int screenWidth, int screenHeight, IGameResources resources, int numOfPieces = 35)
        {
            mParticles = new RandomFloatingParticles(screenWidth, screenHeight);
            mTextures = new List<Texture>
            {
                resources.GetTexture("Menu1.png"),
                resources.GetTexture("Menu2.png"),
                resources.GetTexture("Menu3.png"),
                resources.GetTexture("Menu4.png"),
                resources.GetTexture("Menu5.png"),
            };


            for (var i = 0; i < numOfPieces; i++)
            {
                // Next(20, 150) yields 20 to 149, so the speed runs from 2.0 to 14.9.
                var speed = ((mRandom.Next(20, 150) / 10f));
                // Textures are used in turn: piece 7 gets index 7 % 5 = 2, which is Menu3.png.
                var particle = new RotatingParticle(speed, mTextures[i % mTextures.Count]);
                var xPos = mRandom.Next(0, screenWidth);
                var yPos = mRandom.Next(0, screenHeight);
                particle.Drawable.Position = new Vector2f(xPos, yPos);

                // A draw of 51 to 99 flips the sign, so each axis points negative 49 times in 100.
                var isNegativeX = mRandom.Next(0, 100) > 50;
                var isNegativeY = mRandom.Next(0, 100) > 50;
                // Each component has a size of 50 to 99 before the sign is applied.
                var x = (isNegativeX ? -1 : 1) * mRandom.Next(50, 100);
                var y = (isNegativeY ? -1 : 1) * mRandom.Next(50, 100);
                particle.Velocity = new Vector2f(x, y);
                mParticles.Add(particle);
            }
        }

        public void Dispose()
        {
            mParticles.Dispose();
            mParticles = null;
            mTextures.ForEach(s => s.Dispose());
            mTextures.Clear();
        }

        public void Draw(RenderTarget target, RenderStates states)
        {
            target.Draw(mParticles, states);
        }

        public void Update(Time timeElapsed)
        {
            mParticles.Update(timeElapsed);
        }
    }
}
