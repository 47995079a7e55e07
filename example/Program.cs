using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Starts the game on the engine stand-in and plays the player's part from standard input:
    /// "click NAME" or "drag N N ...", one a line. After each, it runs the game until nothing
    /// waits and prints the screen.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string server = args.FirstOrDefault() ?? Environment.GetEnvironmentVariable("WORDS_SERVER") ?? "http://127.0.0.1:8000/";
            string data = Environment.GetEnvironmentVariable("GAME_DATA");
            if (data != null)
                Application.persistentDataPath = data;
            Scenes.Register(server);
            SceneManager.LoadScene(0);
            Engine.RunUntilIdle();
            Console.WriteLine(Player.Screen());

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] command = line.Trim().Split(' ', 2);
                Console.WriteLine("> " + line.Trim());
                if (command.Length == 2 && command[0] == "click")
                    Player.Click(command[1]);
                else if (command.Length == 2 && command[0] == "drag" && command[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).All(n => int.TryParse(n, out _)))
                    Player.Drag(command[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray());
                else
                {
                    Console.WriteLine("commands: click NAME | drag N N ...");
                    continue;
                }
                Engine.RunUntilIdle();
                Console.WriteLine(Player.Screen());
            }
            Engine.Quit();
        }
    }
}
