/*
 * An Enemy with defaults of 50 health, 50 speed, 20 damage and 50 reward, each overridable by
 * argument.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Test1
{
    class Tank : Enemy
    {
        public Tank(Texture2D texture, SoundEffect deathSound, Vector2 position, int health = 50, float speed = 50, int damage = 20, int reward = 50)
            : base(health, speed, damage, reward, texture, deathSound, position)
        {
        }
    }
}
