/*
 * Runs the Test1 game until it exits, then disposes it.
 */
namespace Test1
{
    public static class Program
    {
        static void Main()
        {
            using (var game = new Game1())
                game.Run();
        }
    }
}
