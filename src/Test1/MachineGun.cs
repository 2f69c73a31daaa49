/*
 * A Tower with defaults of 10 damage, 100 cost and 150 range, each of which can be passed
 * explicitly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Test1
{
    class MachineGun : Tower
    {
        public MachineGun(Vector2 position, float rotation, Texture2D texture, SoundEffect shoot, int damage = 10, int costs = 100, double range = 150)
            : base(position, rotation, texture, shoot, damage, costs, range)
        {
        }
    }
}
