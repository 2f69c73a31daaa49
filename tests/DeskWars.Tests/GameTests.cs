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
        const int SideX = 1335, MachineGunY = 275, RocketLauncherY = 385, PAKY = 495, RouteY = 495, PauseY = 605, HomeY = 715;
        const int PanelX = 641, ResumeY = 406, PanelExitY = 486;

        protected GameTests(Microsoft.Xna.Framework.Game game) : base(game) { }

        [Fact]
        public void StartsOnMainMenuAndPlayOpensLevelSelect()
        {
            Frames(5);
            Assert.Equal("MainMenu", State);

            Click(MenuX, PlayY);
            Assert.Equal("SelectLevel", State);
        }
    }

    public class DeskWarsGame : GameTests
    {
        public DeskWarsGame() : base(New()) { }

        static Game1 New()
        {
            Game1.CurrentGameState = Game1.GameState.MainMenu;
            return new Game1();
        }
    }

    public class Test1Game : GameTests
    {
        public Test1Game() : base(new Test1.Game1()) { }
    }
}
