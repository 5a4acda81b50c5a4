// The start: does Unity's part (loads the first scene, runs frames, routes typed commands).
using System;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var host = new GameHost();
            host.Start();
            string line;
            while (!host.Quit && (line = Console.ReadLine()) != null)
                host.Run(line);
            if (!host.Quit) host.Run("quit");
        }
    }
}
