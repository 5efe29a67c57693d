using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Starts a scene of the example's build list from a fresh engine, as the start does.</summary>
    static class Play
    {
        public static Player Start(int scene, Action prefs = null)
        {
            Scenes.Register();
            Host.Reset();
            Array.Clear(MainMenuScene.upgradeData);
            prefs?.Invoke();
            Host.LoadScene(scene);
            return new Player();
        }

        /// <summary>The main menu after its first frame.</summary>
        public static Player Menu(Action prefs = null)
        {
            Player player = Start(1, prefs);
            player.Do("");
            return player;
        }

        /// <summary>A level after its first frame, played in career mode by a returning player.</summary>
        public static Player Level(int scene, Action prefs = null)
        {
            Player player = Start(scene, () =>
            {
                PlayerPrefs.SetInt("IsFirstRun", 1);
                PlayerPrefs.SetString("Mode", "Career");
                prefs?.Invoke();
            });
            player.Do("");
            return player;
        }

        public static GameObject Car => GameObject.FindWithTag("Car");

        public static bool Active(string name) => GameObject.Find(name) != null;

        /// <summary>What the actions print.</summary>
        public static string Output(this Player player, params string[] actions)
        {
            TextWriter old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                foreach (string action in actions)
                    player.Do(action);
            }
            finally
            {
                Console.SetOut(old);
            }
            return output.ToString();
        }

        public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    }
}
