/*
 * Runs one set of xUnit tests against both programs' games, each test with a fresh game from
 * DeskWarsGame or Test1Game. Tests reach each screen by clicking fixed button centres, then change
 * player, enemy and level state by reflection to force cases such as a kill, a loss or a win. They
 * then check state names, money, health and the game's lists.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace DeskWars.Tests
{
    /// <summary>
    /// The jobs both programs offer, run against each program's own Game1 (see the two classes at
    /// the end).
    /// </summary>
    public abstract class GameTests : GameDriver
    {
        // Centres of the buttons at the positions Game1.LoadContent gives them.
        const int MenuX = 701, PlayY = 386, CreditsY = 456, ExitY = 526;
        const int BackX = 96, BackY = 732;
        const int EasyX = 360, SpecialX = 1020, LevelY = 384;
        /// <summary>
        /// Buttons in the side panel during a level; the same spot buys a PAK on the easy level and
        /// a route bend on the special level.
        /// </summary>
        const int SideX = 1335, MachineGunY = 275, RocketLauncherY = 385, PAKY = 495, RouteY = 495, PauseY = 605, HomeY = 715;
        /// <summary>
        /// Centres of the buttons on the pause, lose and win panels.
        /// </summary>
        const int PanelX = 641, ResumeY = 406, PanelExitY = 486;

        protected GameTests(Game game) : base(game) { }

        void StartLevel(int x)
        {
            Click(MenuX, PlayY);
            Click(x, LevelY);
            Frames(1);
        }

        Vector2 Position(object item) => (Vector2)Get("Position", item);

        int WaveNumber => (int)Get("Wave", Player);

        /// <summary>The state holds on each of the next ten frames, with no screen flashing between.</summary>
        void AssertStaysOn(string state)
        {
            // Checking before and after each of ten frames, eleven checks in all, catches a state
            // that changes only briefly.
            for (int i = 0; i < 10; i++)
            {
                Assert.Equal(state, State);
                Frames(1);
            }
            Assert.Equal(state, State);
        }

        [Fact]
        public void StartsOnMainMenuAndPlayOpensLevelSelect()
        {
            Frames(5);
            Assert.Equal("MainMenu", State);

            Click(MenuX, PlayY);
            Assert.Equal("SelectLevel", State);
        }

        [Fact]
        public void CreditsOpensAndItsBackReturnsToTheMainMenu()
        {
            Click(MenuX, CreditsY);
            Assert.Equal("Credits", State);

            Click(BackX, BackY);
            AssertStaysOn("MainMenu");

            Click(MenuX, CreditsY);
            AssertStaysOn("Credits");
        }

        [Fact]
        public void ExitEndsTheGame()
        {
            bool exiting = false;
            // The handler is attached before the click, so the Exiting event the click raises is
            // seen.
            Game.Exiting += (sender, args) => exiting = true;

            Click(MenuX, ExitY);
            Assert.True(exiting);
        }

        [Fact]
        public void LevelSelectBackReturnsToTheMainMenu()
        {
            Click(MenuX, PlayY);
            Click(BackX, BackY);
            AssertStaysOn("MainMenu");
        }

        [Fact]
        public void EasyLevelStartsWithTwoEnemiesWalkingThePathFromTheLeft()
        {
            StartLevel(EasyX);
            Assert.Equal("LevelEasy", State);
            Assert.Equal((100, 400, 1, 2), (Health, Money, WaveNumber, Enemies.Count));
            var first = Enemies[0];
            var start = Position(first);
            Assert.True(start.X < 10 && Position(Enemies[1]).X < start.X);

            Frames(60);
            Assert.True(Position(first).X > start.X + 30);
            Assert.True((int)Get("Count", first) >= 2);
        }

        [Fact]
        public void TowersArePlacedAtTheClickForTheirPrice()
        {
            StartLevel(EasyX);
            Click(SideX, MachineGunY);
            // The machine gun costs 150 (400 to 250) and the PAK 250 (250 to 0); each tower lands
            // exactly at its click point.
            Click(200, 150);
            Assert.Equal(250, Money);
            Click(SideX, PAKY);
            Click(300, 150);
            Assert.Equal(0, Money);

            // Too little money: the rocket launcher is armed but not placed. Arming it disarms the
            // machine gun armed before it.
            Click(SideX, MachineGunY);
            Click(SideX, RocketLauncherY);
            Click(400, 150);
            Assert.Equal(2, Towers.Count);

            Set("Money", 400, Player);
            // Only on the DeskWars game, clicks at these two spots place nothing and leave the
            // money at 400.
            if (Game is Game1)
            {
                Click(15, 150);
                Click(400, 755);
                Assert.Equal((2, 400), (Towers.Count, Money));
            }
            // The rocket launcher, still armed, is placed for 200 (400 to 200) and comes third in
            // the tower list.
            Click(400, 150);
            Assert.Equal(200, Money);
            Assert.Equal(new[] { "MachineGun", "PAK", "RocketLauncher" }, Towers.Cast<object>().Select(t => t.GetType().Name));
            Assert.Equal(new[] { new Vector2(200, 150), new Vector2(300, 150), new Vector2(400, 150) }, Towers.Cast<object>().Select(Position));
        }

        [Fact]
        public void TowerBesideThePathShootsAndTheKillPaysTheReward()
        {
            StartLevel(EasyX);
            Click(SideX, MachineGunY);
            Click(60, 320);
            // Each enemy gets 1 health so a single hit kills it; the copied list keeps the killed
            // enemy after the game drops it.
            var enemies = Enemies.Cast<object>().ToList();
            foreach (var enemy in enemies)
                Set("Health", 1, enemy);

            Assert.True(FramesUntil(120, () => Bullets.Count > 0));
            // A non-zero rotation shows the tower has turned from its starting angle.
            Assert.NotEqual(0f, (float)Get("Rotation", Towers[0]));
            Assert.True(FramesUntil(120, () => Money > 250));
            var killed = enemies.Single(enemy => !Enemies.Contains(enemy));
            // Money above 250 marks a kill; exactly one enemy has left the list, and its own
            // Reward was added to 250.
            Assert.Equal(250 + (int)Get("Reward", killed), Money);
        }

        [Fact]
        public void BulletsAgeOncePerFrameBesideTwoTowersAndExpireWithNoTargetInRange()
        {
            StartLevel(EasyX);
            foreach (var x in new[] { 60, 120 })
            {
                Click(SideX, MachineGunY);
                Click(x, 320);
            }
            var enemies = Enemies.Cast<object>().ToList();
            foreach (var enemy in enemies)
                Set("Health", 1000, enemy);

            // A bullet ages with the reload timer of the tower that fired it, not once per tower.
            Assert.True(FramesUntil(180, () => Bullets.Count > 0));
            var bullet = Bullets[0];
            for (int i = 0; i < 10 && Bullets.Contains(bullet); i++)
            {
                var age = (float)Get("TimeToLife", bullet);
                // On each frame the bullet's TimeToLife equals, within 0.0001, the Time of one of
                // the towers.
                Assert.Contains(Towers.Cast<object>(), tower => Math.Abs((float)Get("Time", tower) - age) < 1e-4);
                Frames(1);
            }

            foreach (var enemy in enemies)
            {
                // Moving both enemies to (680, 585) with Count 24 takes them out of the towers'
                // range, so every bullet must expire within 90 frames.
                Set("Position", new Vector2(680, 585), enemy);
                Set("Count", 24, enemy);
            }
            Assert.True(FramesUntil(90, () => Bullets.Count == 0));
        }

        [Fact]
        public void EnemyThroughCostsHealthAndAnEmptiedWaveBringsTheNext()
        {
            StartLevel(EasyX);
            object first = Enemies[0], second = Enemies[1];
            int firstDamage = (int)Get("Damage", first), secondDamage = (int)Get("Damage", second);

            foreach (var enemy in new[] { first, second })
            {
                // Each enemy is put at (1280, 445) with Count 45 and must leave the wave within 60
                // frames, one at a time.
                Set("Position", new Vector2(1280, 445), enemy);
                Set("Count", 45, enemy);
                Assert.True(FramesUntil(60, () => !Enemies.Contains(enemy)));
            }
            // Health loses each enemy's own Damage once, and the emptied first wave is replaced by
            // a second wave of four enemies.
            Assert.Equal(100 - firstDamage - secondDamage, Health);
            Assert.Equal((2, 4), (WaveNumber, Enemies.Count));
        }

        [Fact]
        public void SpecialLevelSellsRouteBendsThatTheEnemiesFollow()
        {
            StartLevel(SpecialX);
            Assert.Equal(("LevelSpecial", 200, 400), (State, Health, Money));

            // Each route purchase costs 100 and adds one point: two clicks take money from 400 to
            // 200 and the route from 3 points to 5.
            Click(SideX, RouteY);
            Click(SideX, RouteY);
            Assert.Equal(200, Money);
            // The two bends are inserted after the first point, so the fixed end points shift to
            // indexes 3 and 4.
            Vector2 bend = (Vector2)Route[1], nextBend = (Vector2)Route[2];
            Assert.Equal((100f, 250f), (bend.X, nextBend.X));
            Assert.InRange(bend.Y, 100, 599);
            Assert.InRange(nextBend.Y, 100, 599);
            Assert.Equal(new[] { new Vector2(1240, 425), new Vector2(1360, 425) }, Route.Cast<Vector2>().Skip(3));

            Set("Money", 99, Player);
            Click(SideX, RouteY);
            Assert.Equal((99, 5), (Money, Route.Count));

            var first = Enemies[0];
            // The first enemy must pass within 15 pixels of each bend in turn, within 900 frames
            // each.
            Assert.True(FramesUntil(900, () => Vector2.Distance(Position(first), bend) <= 15));
            Assert.True(FramesUntil(900, () => Vector2.Distance(Position(first), nextBend) <= 15));
        }

        [Fact]
        public void PauseResumesTheSameLevelOrExitsToTheMainMenu()
        {
            StartLevel(EasyX);
            Click(SideX, MachineGunY);
            Click(200, 150);
            var enemies = Enemies.Cast<object>().ToList();

            Click(SideX, PauseY);
            Assert.Equal("Pause", State);
            Click(PanelX, ResumeY);
            AssertStaysOn("LevelEasy");
            Assert.Equal((1, 1), (Towers.Count, WaveNumber));
            // Resuming keeps the very same enemy objects in the same order, so the level is not
            // rebuilt.
            Assert.Equal(enemies, Enemies.Cast<object>());

            Click(SideX, PauseY);
            Click(PanelX, PanelExitY);
            AssertStaysOn("MainMenu");
            Assert.Equal((0, 0), (Towers.Count, Enemies.Count));
        }

        [Fact]
        public void HomeReturnsToTheMainMenuAndClearsTheLevel()
        {
            StartLevel(SpecialX);
            Click(SideX, RouteY);
            Click(SideX, MachineGunY);
            Click(600, 700);
            // Bullet is found by name in the game's own assembly and namespace, so the same test
            // builds one for either program.
            var bullet = Game.GetType().Assembly.GetType(Game.GetType().Namespace + ".Bullet");
            Bullets.Add(Activator.CreateInstance(bullet, Game.Content.Load<Texture2D>("Machine_Gun_Projectile"), new Vector2(-100, -100), 175f));
            Assert.Equal((1, 1, 4), (Towers.Count, Bullets.Count, Route.Count));

            Click(SideX, HomeY);
            AssertStaysOn("MainMenu");
            // Home resets the route to its 3 starting points, dropping the bought bend.
            Assert.Equal((0, 0, 0, 3), (Towers.Count, Enemies.Count, Bullets.Count, Route.Count));
        }

        [Fact]
        public void NoHealthLosesAndExitReturnsToTheMainMenu()
        {
            StartLevel(EasyX);
            Set("Health", 0, Player);
            Frames(1);
            Assert.Equal("Lose", State);

            Click(PanelX, PanelExitY);
            AssertStaysOn("MainMenu");
        }

        [Fact]
        public void PassingTheLastWaveWinsAndExitReturnsToTheMainMenu()
        {
            StartLevel(EasyX);
            // Emptying wave 30 moves the easy level on to wave 31, and emptying wave 50 ends it in
            // a win; on the special level, emptying wave 30 already wins.
            EndWave(30);
            Assert.Equal(("LevelEasy", 31), (State, WaveNumber));
            EndWave(50);
            Assert.Equal("Win", State);

            Click(PanelX, PanelExitY);
            AssertStaysOn("MainMenu");

            StartLevel(SpecialX);
            EndWave(30);
            Assert.Equal("Win", State);
        }

        /// <summary>Sets the wave counter and empties the wave, so the game's next update moves on.</summary>
        void EndWave(int wave)
        {
            Set("Wave", wave, Player);
            Enemies.Clear();
            Frames(1);
        }
    }

    public class DeskWarsGame : GameTests
    {
        public DeskWarsGame() : base(New()) { }

        static Game1 New()
        {
            // CurrentGameState is static on DeskWars' Game1 and outlives each game, so it is reset
            // to MainMenu before every new instance.
            Game1.CurrentGameState = Game1.GameState.MainMenu;
            return new Game1();
        }
    }

    public class Test1Game : GameTests
    {
        public Test1Game() : base(new Test1.Game1()) { }
    }
}
