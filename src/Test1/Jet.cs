/*
 * An Enemy with defaults of 35 health, 100 speed, 10 damage and 75 reward, each overridable by
 * argument.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Test1
{
    class Jet : Enemy
    {
        public Jet(Texture2D texture, SoundEffect deathSound, Vector2 position, int health = 35, float speed = 100, int damage = 10, int reward = 75)
            : base(health, speed, damage, reward, texture, deathSound, position)
        {
        }
    }
}
