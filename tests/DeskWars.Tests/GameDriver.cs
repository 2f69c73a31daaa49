/*
 * Runs a real game one frame at a time, feeds it mouse input through the xdotool command, and
 * reads or writes its members by reflection. Each frame pumps the platform's event loop before
 * RunOneFrame, so input sent by Click reaches the game; the constructor finds that loop method
 * once.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reflection;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DeskWars.Tests
{
    /// <summary>
    /// Drives a real Game1 frame by frame with the X pointer (xdotool), and reads its state by
    /// name, whether public (DeskWars) or private (Test1).
    /// </summary>
    public abstract class GameDriver : IDisposable
    {
        /// <summary>
        /// IgnoreCase lets tests name members in any case; Static includes static members, which
        /// GetValue reads whatever the target.
        /// </summary>
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase;
        protected readonly Game Game;
        private readonly object platform;
        private readonly MethodInfo pump;

        protected GameDriver(Game game)
        {
            Game = game;
            platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
            pump = platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
            // One frame runs here, so every test starts from a game that has already run once.
            Frames(1);
        }

        public void Dispose() => Game.Dispose();

        protected void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                pump.Invoke(platform, null);
                Game.RunOneFrame();
            }
        }

        /// <summary>Runs frames until the condition holds, at most the given number.</summary>
        protected bool FramesUntil(int most, Func<bool> condition)
        {
            for (int i = 0; i < most && !condition(); i++)
                Frames(1);
            // The condition is checked once more after the loop, so a condition met on the last
            // frame still returns true.
            return condition();
        }

        /// <summary>
        /// x and y are relative to the window's client area; each pointer step gets its own frame,
        /// so the game sees the move, the press and the release on separate updates.
        /// </summary>
        protected void Click(int x, int y)
        {
            // Moving to the screen corner first makes the next move a real change, even if the
            // pointer already sits on the target.
            Xdo("mousemove 0 0");
            Frames(1);
            Xdo($"mousemove {Game.Window.ClientBounds.X + x} {Game.Window.ClientBounds.Y + y}");
            Frames(1);
            Xdo("mousedown 1");
            Frames(1);
            Xdo("mouseup 1");
            Frames(2);
        }

        private static void Xdo(string args)
        {
            // Waiting for xdotool to exit means the input has been sent before the next frame
            // runs.
            using var xdotool = Process.Start("xdotool", args);
            xdotool.WaitForExit();
        }

        /// <summary>A field or property of the game (or of another object), any case or access.</summary>
        protected object Get(string name, object target = null)
        {
            target ??= Game;
            var field = target.GetType().GetField(name, Any);
            return field != null ? field.GetValue(target) : target.GetType().GetProperty(name, Any).GetValue(target);
        }

        protected void Set(string name, object value, object target = null)
        {
            target ??= Game;
            var field = target.GetType().GetField(name, Any);
            if (field != null)
                field.SetValue(target, value);
            else
                target.GetType().GetProperty(name, Any).SetValue(target, value);
        }

        protected string State => Get("CurrentGameState").ToString();
        protected object Player => Get("Player");
        protected int Health => (int)Get("Health", Player);
        protected int Money => (int)Get("Money", Player);
        /// <summary>
        /// The game's Wave member holds the enemy list, while the Player's Wave member is the wave
        /// number.
        /// </summary>
        protected IList Enemies => (IList)Get("Wave");
        protected IList Towers => (IList)Get("Towers");
        protected IList Bullets => (IList)Get("Bullets");
        protected IList Route => (IList)Get("PathSpecial");
    }
}
