/*
 * Base for placed towers, with fixed cost, damage and range plus settable position and rotation.
 * GetNearestEnemy scans a wave list and stores the closest enemy in NearestEnemy. GetRotation
 * turns a target's position into an angle that a caller can store in Rotation, which Draw applies
 * about the texture's centre.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Test1
{
    class Tower
    {
        public int Costs { get; }
        public int Damage { get; }
        public double Range { get; }
        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public Texture2D Texture { get; }
        public SoundEffect Shoot { get; }
        public Enemy NearestEnemy { get; set; }
        public float Time { get; set; }

        public Tower(Vector2 position, float rotation, Texture2D texture, SoundEffect shoot, int damage, int costs, double range)
        {
            Position = position;
            Rotation = rotation;
            Texture = texture;
            Shoot = shoot;
            Damage = damage;
            Costs = costs;
            Range = range;
        }
        public void GetNearestEnemy(List<Enemy> wave)
        {
            // Starting from the first entry means an empty list throws; the strict comparison
            // keeps the earlier enemy on ties, and neither Range nor isVisible is consulted.
            Enemy nearestEnemy = wave[0];
            foreach (Enemy enemy in wave)
            {

                if (Vector2.Distance(enemy.Position, Position) < Vector2.Distance(nearestEnemy.Position, Position))
                {
                    nearestEnemy = enemy;
                }
            }
            NearestEnemy = nearestEnemy;
        }
        public float GetRotation(Enemy enemy)
        {
            // Atan2 measures the angle from the tower to the enemy with zero along +X; adding pi/2
            // turns a texture drawn pointing up toward the target, e.g. an enemy straight to the
            // right gives pi/2.
            return (float)Math.Atan2(enemy.Position.Y - Position.Y, enemy.Position.X - Position.X) + MathHelper.PiOver2;
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Texture, Position,
                null, Color.White, Rotation,
                new Vector2(Texture.Width / 2, Texture.Height / 2), 2f, SpriteEffects.None, 0f);
        }
    }
}
