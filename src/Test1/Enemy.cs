/*
 * Base for the enemy kinds, holding stats fixed at construction plus settable position, rotation,
 * texture and health. Update hides the enemy once its health reaches zero or below.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Test1
{
    class Enemy
    {
        public int Health { get; set; }
        public float Speed { get; }
        public int Damage { get; }
        public int Reward { get; }
        public Vector2 Position { get; set; }
        public float Rotation {get; set; }
        public int Count { get; set; }
        public Texture2D Texture { get; set; }
        public SoundEffect DeathSound { get; }
        public bool isVisible = true;

        public Enemy(int health, float speed, int damage, int reward, Texture2D texture, SoundEffect deathSound, Vector2 position)
        {
            Health = health;
            Speed = speed;
            Damage = damage;
            Reward = reward;
            Texture = texture;
            DeathSound = deathSound;
            Position = position;
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            // Draw does not check isVisible, so a hidden enemy is still drawn whenever this is
            // called; it uses the same centred origin and double scale as bullets and towers.
            spriteBatch.Draw(Texture, Position, 
                null, Color.White, Rotation, 
                new Vector2(Texture.Width / 2, Texture.Height / 2), 2f, SpriteEffects.None, 0f);
        }
        public void Update()
        {
            // Visibility only goes from true to false here; nothing in this class sets it back.
            if (Health <= 0)
            {
                isVisible = false;
            }
        }
    }
}
