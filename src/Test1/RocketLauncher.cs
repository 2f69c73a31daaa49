/*
 * A Tower with defaults of 15 damage, 200 cost and 150 range, each of which can be passed
 * explicitly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace Test1
{
    class RocketLauncher : Tower
    {
        public RocketLauncher(Vector2 position, float rotation, Texture2D texture, SoundEffect shoot, int damage = 15, int costs = 200, double range = 150)
            : base(position, rotation, texture, shoot, damage, costs, range)
        {
        }
    }
}
