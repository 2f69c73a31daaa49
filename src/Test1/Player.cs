/*
 * Holds health, money and wave number; only Wave is initialised, to 1.
 */
namespace Test1
{
    class Player
    {
        public int Health { get; set; }
        public int Money { get; set; }
        public int Wave { get; set; }

        public Player()
        {
            Wave = 1;
        }
    }
}
