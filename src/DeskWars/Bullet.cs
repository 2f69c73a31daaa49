/*
 * A projectile fired by a tower: each frame it homes on the enemy it locked onto first, turns its
 * sprite to face it, damages it on contact and hides itself once it hits or has lived over a
 * second. Tower.Update calls Update only for bullets whose Tower is that tower, and Player removes
 * hidden bullets from the list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace DeskWars
{
    public class Bullet
    {
        public Vector2 Position { get; set; }
        public float Speed { get; }
        private Texture2D ProjectileTexture { get; }
        public bool isVisible = true;
        public float Rotation { get; set; }
        public float TimeToLife { get; set; }
        public Tower Tower { get; set; }
        /// <summary>
        /// Set on the first Update, so the enemy passed in then stays the target even if another
        /// enemy later comes nearer.
        /// </summary>
        private bool targetSet = false;
        private Enemy target;

        public Bullet(Texture2D projectileTexture, Vector2 position, float speed = 175f)
        {
            ProjectileTexture = projectileTexture;
            Position = position;
            Speed = speed;
        }

        public void Update(Bullet bullet, Tower tower, GameTime gameTime,Enemy nearestEnemy = null)
        {
            if (!targetSet)
            {
                targetSet = true;
                target = nearestEnemy;
            }



            if (bullet.TimeToLife > 1)
            {
                bullet.isVisible = false;
                targetSet = false;
            }
            
            Vector2 direction = Vector2.Normalize(target.Position - bullet.Position);
            // Speed is in pixels per second, scaled by the frame time, so the default 175 at 60
            // frames a second moves about 2.9 pixels per frame.
            bullet.Position += direction * (float)gameTime.ElapsedGameTime.TotalSeconds * bullet.Speed;
            bullet.Rotation = (float)Math.Atan2(target.Position.Y - bullet.Position.Y, target.Position.X - bullet.Position.X) + MathHelper.PiOver2;

            // A hit needs the centres within 16 pixels and a still-visible bullet, so one bullet
            // deals its tower's damage at most once.
            if (Vector2.Distance(bullet.Position, target.Position) < 16 && bullet.isVisible)
            {
                // Damage goes to the locked target that the bullet reached.
                target.Health -= tower.Damage;
                bullet.isVisible = false;
            }

            bullet.TimeToLife += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (isVisible)
            {
                spriteBatch.Draw(ProjectileTexture, Position, null, Color.White, Rotation, new Vector2(ProjectileTexture.Width / 2, ProjectileTexture.Height / 2), 2f, SpriteEffects.None, 0f);
            }
        }
    }
}
