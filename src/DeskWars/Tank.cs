/*
 * Enemy variant with defaults of 75 health, speed 50, 20 damage to the player on leaking and a
 * reward of 30 money.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DeskWars
{
    class Tank : Enemy
    {

        public Tank(Texture2D texture, SoundEffect deathSound, Vector2 position, int health = 75, float speed = 50, int damage = 20, int reward = 30) 
            : base(health, speed, damage, reward, texture, deathSound, position)
        {

           
        }

       
    }
}
