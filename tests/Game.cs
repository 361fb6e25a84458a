using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>One run of the game on its own data folder, driven by the host's typed commands.</summary>
    public sealed class Game : IDisposable
    {
        public readonly string Folder;

        public Game(string scene = null, string folder = null)
        {
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Start(scene);
        }

        /// <summary>A player whose saved prefs the setup writes before the scene starts.</summary>
        public static Game With(string scene, Action setup)
        {
            Game game = new Game("Example");
            game.Start(scene, setup);
            return game;
        }

        /// <summary>
        /// Starts the game again on the same folder, as a second run would: the setup writes prefs
        /// between the runs, the arrangement changes the built scene before its first frame.
        /// </summary>
        public void Start(string scene = null, Action setup = null, Action arrange = null)
        {
            if (setup != null)
            {
                Launch("Example");
                setup();
            }
            Launch(scene);
            if (arrange != null) arrange();
            Engine.Frame();
        }

        void Launch(string scene)
        {
            Program.AddScenes();
            UnityEngine.Random.generator = new System.Random(7);
            Engine.Start(Folder, scene);
        }

        /// <summary>A new player on the map: the first-run animation, the guide and the first bonus are past.</summary>
        public static Game OnMap()
        {
            Game game = new Game("MainScene");
            game.Run("wait 3", "press CloseGuide");
            game.TakeBonus();
            return game;
        }

        /// <summary>Takes whichever prop the daily bonus offers and waits for its tip to close; the prop's name, or null.</summary>
        public string TakeBonus()
        {
            foreach (string prop in new[] { "FengDeZhuFu", "WuDiFangHu", "HuDun" })
            {
                if (Commands.FindButton(prop + "Reward") == null) continue;
                Run("press " + prop + "Reward", "wait 1.5");
                return prop;
            }
            return null;
        }

        public void Run(params string[] commands)
        {
            foreach (string command in commands) Commands.Run(command);
        }

        /// <summary>What the commands print, as the player would read it.</summary>
        public string Output(params string[] commands)
        {
            TextWriter saved = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try { Run(commands); }
            finally { Console.SetOut(saved); }
            return output.ToString();
        }

        public static GameObject Find(string path) { return GameObject.Find(path); }
        public static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
        public static bool Shown(string path) { return GameObject.Find(path) != null; }

        public void Dispose()
        {
            Assert.Equal(0, Engine.Errors);
        }
    }
}
