/*
 * A Tower with defaults of 20 damage, 150 cost and 150 range, each overridable by argument.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace Test1
{
    class PAK : Tower
    {
        public PAK(Vector2 position, float rotation, Texture2D texture, SoundEffect shoot, int damage = 20, int costs = 150, double range = 150)
            : base(position, rotation, texture, shoot, damage, costs, range)
        {
        }
    }
}
