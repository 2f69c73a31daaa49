/*
 * Tower variant with defaults of 5 damage, cost 100 and range 150; Tower.Update gives it the
 * shortest cooldown, half a second.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DeskWars
{
    class MachineGun : Tower
    {
        public MachineGun(Vector2 position, float rotation, Texture2D texture, SoundEffect shoot, int damage = 5, int costs = 100, double range = 150) 
            : base(position, rotation, texture, shoot, damage, costs, range)
        {
            
        }

        
    }
}
