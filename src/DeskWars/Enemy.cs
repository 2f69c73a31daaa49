/*
 * An enemy that walks a list of waypoints, hurts the player if it gets past the right edge and
 * pays a reward when its health runs out. Update steers toward the waypoint at index Count and
 * moves Count on once within 15 pixels, using the built-in easy route or a route passed in for the
 * special level. On both leaking and dying, isVisible goes false, which Player uses to remove the
 * enemy, and the isVisible checks keep damage, reward and sound to one time each.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace DeskWars
{
    public class Enemy
    {
        public int Health { get; set; }
        public float Speed { get; }
        public int Damage { get; }
        public int Reward { get; }
        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public int Count { get; set; }
        public bool isVisible = true;
        public Texture2D Texture { get; set; }
        public SoundEffect DeathSound { get; }

        /// <summary>
        /// Waypoints of the easy route in screen pixels; it starts at (10,365), on the row where
        /// Player spawns enemies, and ends at x 1390, beyond the 1300 leak line checked in Update.
        /// </summary>
        private readonly List<Vector2> pathEasy = new List<Vector2>()
        {
             new Vector2(10,365), new Vector2(50,365), new Vector2(90,380), new Vector2(130,425),new Vector2(170,515), new Vector2(210,560), new Vector2(250,565), new Vector2(290,560), new Vector2(330,550),new Vector2(370,525),
             new Vector2(410,455),new Vector2(430,355),new Vector2(450,260),new Vector2(490,215),new Vector2(530,215),new Vector2(570,230),new Vector2(590,260),new Vector2(590,320),new Vector2(580,390), new Vector2(580,450),
             new Vector2(590,515), new Vector2(610,550), new Vector2(640,575), new Vector2(680,585),new Vector2(720,585), new Vector2(760,570), new Vector2(800,540),new Vector2(840,500), new Vector2(880,435), new Vector2(920, 345),
             new Vector2(940,285), new Vector2(960,245), new Vector2(980,215),new Vector2(1000,200), new Vector2(1020,195), new Vector2(1060,200),new Vector2(1090,230), new Vector2(1100,270), new Vector2(1100,350),new Vector2(1120,400),
             new Vector2(1140,425),new Vector2(1160,440),new Vector2(1180,440),new Vector2(1220,445),new Vector2(1260,445),new Vector2(1340,445),new Vector2(1390,445)
        };
        public Enemy(int health, float speed, int damage, int reward, Texture2D texture, SoundEffect deathSound, Vector2 position)
        {
            Health = health;
            Speed = speed;
            Damage = damage;
            Reward = reward;
            Texture = texture;
            DeathSound = deathSound;
            Position = position;
         
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Texture, Position, null, Color.White, Rotation, new Vector2(Texture.Width / 2, Texture.Height / 2), 2f, SpriteEffects.None, 0f);
        }

        public void Update(Enemy enemy, string path, Player player, GameTime gameTime, List<Vector2> pathSpecial = null)
        {
            if (path == "easy")
            {
            if (enemy.Count < pathEasy.Count)
            {
                    Vector2 direction = Vector2.Normalize(pathEasy[enemy.Count] - enemy.Position);
                    enemy.Position += direction * (float)gameTime.ElapsedGameTime.TotalSeconds * enemy.Speed;
                    // Rotation eases toward the heading instead of snapping: the blend factor is
                    // four times the frame time, so at 60 frames a second it covers about 6.7% of
                    // the remaining angle each frame. The added quarter turn suits a sprite drawn
                    // facing up.
                    enemy.Rotation = MathHelper.Lerp(enemy.Rotation, (float)Math.Atan2(direction.Y, direction.X) + MathHelper.PiOver2, (float)gameTime.ElapsedGameTime.TotalSeconds * 4);
            }

            // Arriving within 15 pixels, rather than exactly, lets the enemy switch waypoint even
            // though a frame's step can pass over the point.
            if (Vector2.Distance(enemy.Position, pathEasy[enemy.Count]) <= 15 && enemy.Count < pathEasy.Count)
                {
                enemy.Count++;
                }
            }

            if (path == "special")
            {
                if (enemy.Count < pathSpecial.Count)
                {
                    Vector2 direction = Vector2.Normalize(pathSpecial[enemy.Count] - enemy.Position);
                    enemy.Position += direction * (float)gameTime.ElapsedGameTime.TotalSeconds * enemy.Speed;
                    enemy.Rotation = MathHelper.Lerp(enemy.Rotation, (float)Math.Atan2(direction.Y, direction.X) + MathHelper.PiOver2, (float)gameTime.ElapsedGameTime.TotalSeconds * 4);
                }

                if (Vector2.Distance(enemy.Position, pathSpecial[enemy.Count]) <= 15 && enemy.Count < pathSpecial.Count)
                {
                    enemy.Count++;
                }

            }

            // Past x 1300 the enemy counts as leaked: the player loses its Damage once and the
            // enemy is hidden.
            if (enemy.Position.X > 1300)
            {
                if (enemy.isVisible == true)
                {
                    player.Health -= enemy.Damage;
                    enemy.isVisible = false;
                }
            }

            // Death is checked after the leak, so an enemy already hidden by leaking gives no
            // reward even if its health later reaches zero.
            if (enemy.Health <= 0)
            {
                
                if (enemy.isVisible == true)
                {
                    player.Money += enemy.Reward;
                    enemy.DeathSound.Play();
                }
                enemy.isVisible = false;
            }
        }


    }
}
