// The start: runs the game as the player would, from scene Start (or --scene NAME), for --frames N frames or until it quits.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        private const int DefaultFrameLimit = 100000;

        public static int Main(string[] args)
        {
            var scene = GameHost.StartScene;
            var frames = DefaultFrameLimit;
            for (var i = 0; i < args.Length; i++)
            {
                // Each flag consumes the following argument; a flag with no value, an unknown
                // argument, or a --frames value that is negative or not an integer gives the usage
                // message and exit code 2.
                if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
                else if (args[i] == "--frames" && i + 1 < args.Length && int.TryParse(args[++i], out var n) && n >= 0) frames = n;
                else
                {
                    Console.Error.WriteLine("usage: Host [--scene NAME] [--frames N]");
                    return 2;
                }
            }

            // Registration comes before the name check, which compares against
            // SceneManager.RegisteredScenes; an unknown scene also exits with 2, before anything
            // boots.
            GameHost.Register();
            if (!SceneManager.RegisteredScenes.Contains(scene))
            {
                Console.Error.WriteLine("Unknown scene '" + scene + "'; scenes: " + string.Join(", ", SceneManager.RegisteredScenes));
                return 2;
            }

            var thrown = 0;
            // frame is declared outside the try so that the catch and the summary report how far
            // the run got; the sceneLoaded handler captures the same variable and prints the frame
            // current at load time.
            var frame = 0;
            try
            {
                GameHost.Boot(scene);
                // Subscribed after Boot, so scene loads raised during Boot itself are not printed.
                SceneManager.sceneLoaded += (s, mode) => Console.WriteLine("[host] frame " + frame + ": scene '" + s.name + "' loaded");
                // Stops at the frame limit or on the first frame that requests quit; with --frames
                // 0 no frame runs, but Quit is still called.
                for (; frame < frames && !EngineLoop.QuitRequested; frame++) EngineLoop.RunFrame();
                EngineLoop.Quit();
            }
            catch (Exception e)
            {
                // An exception escaping Boot or a frame ends the run and counts once toward the
                // exception total.
                thrown++;
                Console.Error.WriteLine("[host] frame " + frame + ": " + e);
            }

            // The exception total combines logged LogType.Exception messages with the one caught
            // above; asserts are counted as errors.
            var exceptions = Debug.Messages.Count(m => m.type == LogType.Exception) + thrown;
            var errors = Debug.Messages.Count(m => m.type == LogType.Error || m.type == LogType.Assert);
            Console.WriteLine("[host] " + frame + " frames" + (EngineLoop.QuitRequested ? " (quit)" : "") +
                              "; scenes: " + string.Join(" -> ", GameHost.LoadedScenes) +
                              "; " + errors + " errors, " + exceptions + " exceptions");
            // Exit code 1 only when some exception occurred; logged errors alone still give 0.
            return exceptions > 0 ? 1 : 0;
        }
    }
}
