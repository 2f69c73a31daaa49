/*
 * Checks that a bullet keeps hitting the enemy it locked onto, even when later updates pass a
 * different, far-away enemy as the nearest one.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace DeskWars.Tests
{
    public class BulletTests
    {
        [Fact]
        public void HitDamagesTheLockedTargetNotTheEnemyPassedAsNearest()
        {
            var tower = new Tower(Vector2.Zero, 0, null, null, 7, 100, 150);
            var a = new Enemy(30, 0, 5, 10, null, null, new Vector2(40, 0));
            var b = new Enemy(30, 0, 5, 10, null, null, new Vector2(600, 600));
            var bullet = new Bullet(null, Vector2.Zero);
            var frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));

            // Only this first update passes a; every later one passes b, which stays at (600,
            // 600).
            bullet.Update(bullet, tower, frame, a);
            for (int i = 0; i < 30 && bullet.isVisible; i++)
                bullet.Update(bullet, tower, frame, b);

            Assert.False(bullet.isVisible);
            // a drops from 30 to 23, a loss of 7, which is the value passed to the tower; b stays
            // at 30.
            Assert.Equal(23, a.Health);
            Assert.Equal(30, b.Health);
        }
    }
}
