/*
 * A test harness that drives the example's scenes through Player and Engine. Fresh ends any
 * running game, gives the next run a new data folder and console buffer, and registers the scenes
 * against a word server. Start, Restart and Load then open scenes. Click and Trace act as the
 * player, and each step runs the engine until nothing waits. Every test shares this static state
 * and the process console, which is why parallel test runs are turned off.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ALSAFEN;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs the example's scenes for a test: its own persistentDataPath and PlayerPrefs, the
    /// player's taps and drags, and what the screen and the speakers give back.
    /// </summary>
    public static class Game
    {
        public static readonly string WordsFile = Path.Combine(AppContext.BaseDirectory, "SpanishWords.json");
        private static StringWriter output = new StringWriter();

        public static GameManager Manager => GameManager.Instance;

        /// <summary>A fresh install; with cached words it opens the game scene as the splash would.</summary>
        public static void Fresh(string server = "http://127.0.0.1:9/", bool cachedWords = true)
        {
            Engine.Quit();
            // A new folder for each call keeps one test's saved files out of every other test.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "alsafen-tests", Guid.NewGuid().ToString());
            if (cachedWords)
                File.Copy(WordsFile, Path.Combine(Application.persistentDataPath, "SpanishWords.json"));
            // Output reads only this writer, so it starts empty for each run; error text is
            // discarded.
            output = new StringWriter();
            Console.SetOut(output);
            Console.SetError(TextWriter.Null);
            Scenes.Register(server);
        }

        public static void Start()
        {
            Fresh();
            // Scene 1 is loaded directly, skipping the splash at index 0.
            Load(1);
        }

        public static void Load(int scene)
        {
            SceneManager.LoadScene(scene);
            // LoadScene only queues the load for the end of the frame, so the scene does not exist
            // until the engine runs.
            Engine.RunUntilIdle();
        }

        /// <summary>Quits, keeping what was saved, and opens the game again.</summary>
        public static void Restart()
        {
            Engine.Quit();
            Load(1);
        }

        public static void Click(params string[] names)
        {
            foreach (string name in names)
            {
                // Running until idle after each tap lets the next name be looked up on the screen
                // that the tap produced.
                Assert.True(Player.Click(name), name + " is not on the screen");
                Engine.RunUntilIdle();
            }
        }

        /// <summary>Traces a word over unused tiles that carry its letters.</summary>
        public static void Trace(string word)
        {
            var tiles = Player.Tiles();
            var chosen = new System.Collections.Generic.List<int>();
            foreach (char letter in word)
                chosen.Add(Enumerable.Range(0, tiles.Count).First(i => !chosen.Contains(i) && !tiles[i].IsSelected && tiles[i].Alphabet == letter.ToString()));
            // Drag takes 1-based positions, so the picks 0, 1, 2 become 1 2 3.
            Player.Drag(chosen.Select(i => i + 1).ToArray());
            Engine.RunUntilIdle();
        }

        public static void SaveLevels(string label, params (int unlock, int stars)[] levels) =>
            PlayerPrefs.SetString(label, JsonHelper.ToJson(levels.Select(l => new LevelStatus_Json(l.unlock) { starNumber = l.stars }).ToArray()));

        public static string Screen => Player.Screen();

        public static System.Collections.Generic.IEnumerable<T> Find<T>() => Engine.Roots.SelectMany(root => root.GetComponentsInChildren<T>());

        /// <summary>
        /// Gives one character per slot: its letter if the slot is active, else an underscore, for
        /// example "A_L".
        /// </summary>
        public static string Slots => new string(Player.Slots().Select(s => s.gameObject.activeInHierarchy ? s.Alphabet : '_').ToArray());

        /// <summary>What was printed (sounds, ads) since the last call.</summary>
        public static string Output()
        {
            string text = output.ToString();
            output.GetStringBuilder().Clear();
            return text;
        }

        /// <summary>A word server on loopback that answers once, after the delay, from stubs/wordsdata or with the body given.</summary>
        public static string Server(int delayMilliseconds, string answer = null)
        {
            // Port 0 lets the system choose a free port, which is read back after Start to build
            // the returned URL.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(async () =>
            {
                using TcpClient client = await listener.AcceptTcpClientAsync();
                NetworkStream stream = client.GetStream();
                byte[] request = new byte[4096];
                int read = await stream.ReadAsync(request);
                await Task.Delay(delayMilliseconds);
                // Only one read of at most 4096 bytes is made, and the path is the second
                // space-separated token of the request line.
                string path = Encoding.ASCII.GetString(request, 0, read).Split(' ')[1];
                string file = Path.Combine(Path.GetDirectoryName(WordsFile), path.TrimStart('/'));
                byte[] body = answer != null ? Encoding.UTF8.GetBytes(answer) : File.Exists(file) ? File.ReadAllBytes(file) : Array.Empty<byte>();
                // A given answer is always 200; otherwise the file beside SpanishWords.json
                // decides between 200 and an empty 404.
                string status = answer != null || File.Exists(file) ? "200 OK" : "404 Not Found";
                await stream.WriteAsync(Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Length: {body.Length}\r\nConnection: close\r\n\r\n").Concat(body).ToArray());
                // Stopping after one reply means a second request is not accepted.
                listener.Stop();
            });
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        }
    }
}
