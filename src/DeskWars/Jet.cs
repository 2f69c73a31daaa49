/*
 * Enemy variant with defaults of 50 health, speed 100, 10 damage to the player on leaking and 20
 * money as its reward.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DeskWars
{
    class Jet : Enemy
    {
        public Jet(Texture2D texture, SoundEffect deathSound, Vector2 position, int health = 50, float speed = 100, int damage = 10, int reward = 20) 
            : base(health, speed, damage, reward, texture, deathSound, position)
        {

           
        }

        
    }
}
