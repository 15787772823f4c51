using System;
using System.Collections.Generic;
using System.Reflection;
using Hack_1B2;
using MainMenuComponent;
using MainMenuComponent.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hack1B2.Tests
{
    /// <summary>
    /// Starts the program's own Hack_1 and reaches the parts it joins. Every game is kept alive
    /// and undisposed: disposing one shuts MonoGame's sound down for the rest of the process, and
    /// finalizing one releases its window from the wrong thread.
    /// </summary>
    static class TestGame
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static readonly GameTime Frame = new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(1 / 60.0));

        static readonly List<Hack_1> Games = new List<Hack_1>();

        public static Hack_1 Start()
        {
            Hack_1 game = new Hack_1();
            Games.Add(game);
            game.RunOneFrame();
            return game;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static void Set(object owner, string field, object value)
        {
            owner.GetType().GetField(field, Any).SetValue(owner, value);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, Any).Invoke(owner, args);
        }

        /// <summary>
        /// Holds or releases a key in the keyboard state MonoGame reports.
        /// </summary>
        public static void Key(Keys key, bool down)
        {
            List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", Any).GetValue(null);
            keys.Remove(key);
            if (down)
                keys.Add(key);
        }

        public static void Click(Button button)
        {
            button.OnMouseClick(button.ButtonRect.Center.X, button.ButtonRect.Center.Y);
        }

        /// <summary>
        /// Escape held for one Update of a component, as a player leaves a screen or a round.
        /// </summary>
        public static void Escape(GameComponent component)
        {
            Key(Keys.Escape, true);
            component.Update(Frame);
            Key(Keys.Escape, false);
        }

        /// <summary>
        /// Start Game on the menu, then leaving the info screen, which starts the round.
        /// </summary>
        public static Hack_1_Game StartRound(Hack_1 game)
        {
            Click(Get<MainMenu>(game, "Menu1").Buttons[1]);
            Escape(Get<Credits>(game, "Credit1"));
            return Get<Hack_1_Game>(game, "HackGame");
        }

        /// <summary>
        /// Runs the shared clock on by the given seconds and one frame.
        /// </summary>
        public static void Elapse(Hack_1 game, double seconds)
        {
            game.CurrGT.LoseTime(TimeSpan.FromSeconds(seconds));
            game.CurrGT.Update(Frame);
        }
    }
}
