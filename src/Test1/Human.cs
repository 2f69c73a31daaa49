/*
 * An Enemy with defaults of 20 health, 80 speed, 5 damage and 25 reward, each overridable by
 * argument.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Test1
{
    class Human : Enemy
    {
        public Human(Texture2D texture, SoundEffect deathSound, Vector2 position, int health = 20, float speed = 80.0f, int damage = 5, int reward = 25)
            : base(health, speed, damage, reward, texture, deathSound, position)
        {
        }

    }
}
