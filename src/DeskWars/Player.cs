/*
 * Tracks the player's health, money and wave count, and each frame drives the wave cycle: it plays
 * a sound and switches the game state on losing, drops hidden enemies and bullets, starts a larger
 * wave when the list empties and switches to the win state past the level's last wave.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeskWars
{
    public class Player
    {
        public int Health { get; set; }
        public int Money { get; set; }
        public int Wave { get; set; }

        public Player()
        {
            Wave = 0;
        }

        public void Update(List<Enemy> wave, List<Bullet> bullets)
        {
            if (Health <= 0)
            {
                AssetManager.Instance.soundEffects["lose"].Play();
                Game1.CurrentGameState = Game1.GameState.Lose;
            }

            // Counting down, so removing an item moves none that are still to be checked.
            for (int i=wave.Count-1;i>=0;i--)
            {
                if (!wave[i].isVisible)
                {
                    wave.Remove(wave[i]);
                }
            }
            for(int j = bullets.Count - 1; j >= 0; j--)
            {
                if (!bullets[j].isVisible)
                {
                    bullets.Remove(bullets[j]);
                }
            }
            // An empty list starts the next wave with twice the wave number in enemies, so wave 1
            // has 2 and wave 5 has 10; CreateWave fills the same list object the caller holds, and
            // leftover bullets are discarded.
            if (wave.Count <= 0)
            {
                Wave++;
                wave = CreateWave(Wave*2,wave);
                bullets.Clear();
            }

            // The win is checked after the counter goes up, so it fires when the wave after the
            // last would start: wave 31 on the special level, wave 51 on the easy one.
            if (Wave > (Game1.CurrentGameState == Game1.GameState.LevelSpecial ? 30 : 50))
            {
                AssetManager.Instance.soundEffects["win"].Play();
                Game1.CurrentGameState = Game1.GameState.Win;
            }
        }
        private List<Enemy> CreateWave(int size, List<Enemy> wave)
        {
            Random rnd = new Random();
            for (int i = 0; i < size; i++)
            {
            // Next(0, 101) gives 0 to 100, so of the 101 values 51 yield a human, 30 a tank and 20
            // a jet.
            int randomInt = rnd.Next(0, 101);

            if (randomInt <= 50)
            {
                // Each enemy starts 32 pixels further left than the one before, for example i = 3
                // at x -96, so the wave enters in single file along the first waypoint's row.
                wave.Add(new Human(AssetManager.Instance.textures["human"], AssetManager.Instance.soundEffects["deathHuman"], new Vector2(i * -32, 365f)));
                    continue;
                }
            
                if (randomInt > 50 && randomInt <= 80)
            {
                wave.Add(new Tank(AssetManager.Instance.textures["tank"], AssetManager.Instance.soundEffects["deathTank"], new Vector2(i * -32, 365f)));
                    continue;
                }

                if (randomInt > 80)
            {
                    wave.Add(new Jet(AssetManager.Instance.textures["jet"], AssetManager.Instance.soundEffects["deathJet"], new Vector2(i * -32, 365f)));
                    continue;
                }
                
               
               
            }
            return wave;
        }
    }
}
