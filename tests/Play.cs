// Test helper: starts the game through the host in a temporary save folder and plays typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Play : IDisposable
    {
        public readonly GameHost Host = new GameHost();
        public readonly List<string> Output = new List<string>();
        public readonly string DataFolder;

        public Play(string dataFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA", DataFolder);
            Engine.Output = Output.Add;
            Host.Start();
        }

        /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            int from = Output.Count;
            foreach (var c in commands) Host.Run(c);
            return string.Join("\n", Output.GetRange(from, Output.Count - from));
        }

        public void Dispose() { Engine.Output = Console.WriteLine; }
    }
}
