namespace Obvario
{
    /// <summary>
    /// Stand-in for the engine's start-up: its work is not in this repository, and the players here need none.
    /// </summary>
    public static class Main
    {
        public static void init()
        {
        }
    }
}
