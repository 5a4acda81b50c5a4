// Test helper: starts the game through the host in a temporary save folder and plays typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using Host;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class Play : IDisposable
    {
        public readonly GameHost Host = new GameHost();
        public readonly List<string> Output = new List<string>();
        public readonly string DataFolder;

        /// <summary>Starts the game as a new process would: in dataFolder (a new temporary one by default).</summary>
        public Play(string dataFolder = null)
        {
            DataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("GAME_DATA", DataFolder);
            Game.Quitting = false;
            Engine.Output = Output.Add;
            Host.Start();
        }

        public string Scene { get { return SceneManager.GetActiveScene().name; } }

        /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
        public string Run(params string[] commands)
        {
            int from = Output.Count;
            foreach (var c in commands) Host.Run(c);
            return string.Join("\n", Output.GetRange(from, Output.Count - from));
        }

        /// <summary>Runs frames until the scene is loaded (at most 10 s of game time).</summary>
        public void WaitFor(string scene)
        {
            for (int i = 0; i < 300 && Scene != scene; i++)
            {
                System.Threading.Thread.Sleep(2);
                Host.Frames(1);
            }
            Assert.Equal(scene, Scene);
        }

        /// <summary>Signs in as a guest from the Login scene and waits for the menu.</summary>
        public void GuestToMenu()
        {
            Run("click GuestButton");
            WaitFor("NewMenu");
        }

        /// <summary>Enters a game as the menu does: names it in Gracz.SceneToLoad and loads SceneLoader.</summary>
        public void EnterGame(string scene)
        {
            Gracz.Instance.SceneToLoad = scene;
            SceneManager.LoadScene(Settings.SCENE_LOADER);
            WaitFor(scene);
        }

        public void Dispose() { Engine.Output = Console.WriteLine; }
    }
}
