/*
 * Entry point: builds the game, runs its loop, and disposes it once Run returns.
 */
namespace GARVORO
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            using (Game1 game = new Game1())
            {
                game.Run();
            }
        }
    }
}
