/*
 * Holds a projectile's position, speed, rotation and owning tower, and draws it while visible at
 * double scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Test1
{
    class Bullet
    {
        public Vector2 Position { get; set; }
        public float Speed { get; }
        Texture2D ProjectileTexture { get; }
        public float Rotation { get; set; }
        public float TimeToLife { get; set; }
        public Tower Tower { get; set; }
        public bool isVisible = true;

        /// <summary>
        /// Speed defaults to 175 and is fixed after construction; Position, Rotation and TimeToLife
        /// stay settable by callers.
        /// </summary>
        public Bullet(Texture2D projectileTexture, Vector2 position, float speed = 175f)
        {
            ProjectileTexture = projectileTexture;
            Position = position;
            Speed = speed;
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            if (isVisible)
            {
                // The origin is half the texture size, so the bullet rotates about its centre;
                // integer division rounds odd sizes down, e.g. 15 gives 7.
                spriteBatch.Draw(ProjectileTexture, Position,
                    null, Color.White, Rotation,
                    new Vector2(ProjectileTexture.Width/2, ProjectileTexture.Height/2), 2f, SpriteEffects.None, 0f);
            }
        }
    }
}
