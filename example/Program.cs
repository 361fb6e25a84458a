using System;
using System.Globalization;
using System.Threading;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The host's part of Unity: it adds the scene builders, loads the first scene and runs the frames,
    /// taking the player's input as typed commands. Usage: Example DATA_FOLDER [SCENE].
    /// </summary>
    public static class Program
    {
        public static void AddScenes()
        {
            Engine.AddScene(MainScenes.First, MainScenes.Begin);
            Engine.AddScene("MainScene", MainScenes.MainScene);
            Engine.AddScene("MeiTanFaDianZhan", AdventureScenes.Coal);
            Engine.AddScene("SenLin", AdventureScenes.Forest);
            Engine.AddScene("Example", MainScenes.Example);
        }

        public static int Main(string[] args)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            if (args.Length < 1)
            {
                Console.WriteLine("usage: Example DATA_FOLDER [SCENE]");
                return 2;
            }
            AddScenes();
            Engine.Start(args[0], args.Length > 1 ? args[1] : null);
            Engine.Frame();
            string line;
            while ((line = Console.ReadLine()) != null)
                if (!Commands.Run(line)) return 0;
            Commands.Run("quit");
            return 0;
        }
    }
}
