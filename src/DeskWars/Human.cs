/*
 * Enemy variant whose defaults give 30 health, speed 80, 5 damage to the player on leaking and 10
 * money as reward.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DeskWars
{
    class Human : Enemy
    {
        public Human(Texture2D texture, SoundEffect deathSound, Vector2 position, int health = 30, float speed = 80, int damage = 5, int reward = 10)
            : base(health, speed, damage, reward, texture, deathSound, position)
        {

        }

    }
}
