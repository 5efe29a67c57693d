// The start: loads build index 0, then reads the player's actions from standard input, one a line,
// running one frame after each. At the end of input, or on Application.Quit, PlayerPrefs are saved.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Scenes.Register();
            PlayerPrefs.Load();
            Host.LoadScene(0);
            var player = new Player();
            string line;
            while (!Host.quit && (line = Console.ReadLine()) != null)
                player.Do(line);
            PlayerPrefs.Save();
        }
    }
}
