using System;

namespace MellaRix.Player
{
    /// <summary>
    /// The start of the program: plays the part of the Unity host.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("MellaRix player: the app is not built yet.");
            return 0;
        }
    }
}
