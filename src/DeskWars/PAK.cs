/*
 * Tower variant with defaults of 15 damage, cost 150 and range 150; Tower.Update gives it a
 * two-second cooldown.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DeskWars
{
    class PAK : Tower
    {

        public PAK(Vector2 position, float rotation, Texture2D texture, SoundEffect shoot, int damage = 15, int costs = 150, double range = 150) 
            : base(position, rotation, texture, shoot, damage, costs, range)
        {
            
        }

       
    }
}
