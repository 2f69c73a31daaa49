/*
 * Tower variant with defaults of 10 damage, cost 200 and range 150; Tower.Update gives it a
 * one-second cooldown between shots.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace DeskWars
{
    class RocketLauncher : Tower
    {
        public RocketLauncher(Vector2 position, float rotation, Texture2D texture, SoundEffect shoot, int damage = 10, int costs = 200, double range = 150) : base(position, rotation, texture, shoot, damage, costs, range)
        {
            
        }

        
    }
}
