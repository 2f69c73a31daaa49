/*
 * A gun emplacement that each frame finds the enemy closest to it, turns toward it and fires when
 * that enemy is visible, within range and the tower's cooldown has passed, then advances the
 * bullets it fired. MachineGun, RocketLauncher and PAK differ in their defaults and in the
 * cooldown and projectile texture chosen here by type. Time is the tower's own clock: it grows
 * every frame and is reset to zero on each shot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace DeskWars
{
    public class Tower
    {
        public int Costs { get; }
        public int Damage { get; }
        public double Range { get; }
        
        public Vector2 Position { get; set; }
        public float Rotation { get; set; }
        public Texture2D Texture { get; }
        public SoundEffect Shoot { get; }

        public Enemy NearestEnemy { get; set; }

        public float Time { get; set; }

        public Tower(Vector2 position, float rotation, Texture2D texture, SoundEffect shoot, int damage, int costs, double range)
        {
            Position = position;
            Rotation = rotation;
            Texture = texture;
            Shoot = shoot;
            Damage = damage;
            Costs = costs;
            Range = range;
        }

        public void Update(Tower tower, List<Enemy> wave, List<Bullet> bullets, GameTime gameTime)
        {
            // GetNearestEnemy starts from wave[0], so the wave must hold an enemy whenever Update
            // runs.
            tower.GetNearestEnemy(wave);

            if (Vector2.Distance(tower.NearestEnemy.Position, tower.Position) < tower.Range && tower.NearestEnemy.isVisible == true)
            {
                tower.Rotation = (float)Math.Atan2((tower.NearestEnemy.Position.Y - tower.Position.Y), (tower.NearestEnemy.Position.X - tower.Position.X)) + MathHelper.PiOver2;

                // Cooldowns are 0.5 s for a machine gun, 1 s for a rocket launcher and 2 s for a
                // PAK; for example a machine gun with Time 0.52 fires and its clock restarts from
                // 0.
                if (tower is MachineGun && tower.Time > 0.5)
                {
                    tower.Time = 0;
                    bullets.Add(new Bullet(AssetManager.Instance.textures["machineGunProjectile"], tower.Position) { Tower = tower });
                    tower.Shoot.Play();
                }
                else if(tower is RocketLauncher && tower.Time > 1)
                {
                    tower.Time= 0;
                    bullets.Add(new Bullet(AssetManager.Instance.textures["rocketLauncherProjectile"], tower.Position) { Tower = tower });
                    tower.Shoot.Play();
                }
                else if(tower is PAK && tower.Time > 2)
                {
                    tower.Time = 0;
                    bullets.Add(new Bullet(AssetManager.Instance.textures["PAKProjectile"],tower.Position) { Tower = tower });
                    tower.Shoot.Play();
                }
            }

            // Each tower updates only the bullets it fired, with or without a target in range, so
            // every bullet moves and ages once per frame.
            foreach (Bullet bullet in bullets)
            {
                if (bullet.Tower == tower)
                    bullet.Update(bullet, tower, gameTime, tower.NearestEnemy);
            }

            tower.Time += (float)gameTime.ElapsedGameTime.TotalSeconds;
        }

        public void GetNearestEnemy(List<Enemy> wave)
        {
            // Ties keep the earlier enemy because the comparison is strictly less, and hidden
            // enemies still in the list are compared too.
            Enemy closestEnemy = wave[0];

            foreach (Enemy enemy in wave)
            {
                if (Vector2.Distance(enemy.Position, this.Position) < Vector2.Distance(closestEnemy.Position, Position))
                {
                    closestEnemy = enemy;
                }
            }

            NearestEnemy = closestEnemy;
        }
        /// <summary>
        /// Same angle formula as in Update: the quarter turn makes an up-facing sprite point at the
        /// enemy.
        /// </summary>
        public float GetRotation(Enemy enemy)
        {
            return (float)Math.Atan2((enemy.Position.Y - Position.Y), (enemy.Position.X - Position.X)) + MathHelper.PiOver2;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
                spriteBatch.Draw(Texture, Position, null, Color.White, Rotation, new Vector2(Texture.Width / 2, Texture.Height / 2), 2f, SpriteEffects.None, 0f);
        }
    }
}
