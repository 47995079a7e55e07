/*
 * Checks the rules that the job tests pass over. These are the start-up wait for the word server,
 * star grading and the ad count across replays, the JSON form of saved level status and hints, and
 * finishing the last level of a package.
 */
using ALSAFEN;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Tests.Game;

namespace Tests
{
    /// <summary>The rules that the jobs rest on, where a fault would hide from the job tests.</summary>
    public class RuleTests
    {
        [Fact]
        public void GameOpensWithoutAServerAndAfterThreeSecondsWhenItIsLate()
        {
            // Without any server, the game still opens on the cached words.
            Fresh();
            Load(0);
            Assert.True(Manager != null);

            Fresh(Server(6000), cachedWords: false);
            SceneManager.LoadScene(0);
            // Against a server that answers after six seconds, the game is not open at 2.5 seconds
            // but is open by 3.5, so it waits about three seconds and then goes on without the
            // words.
            Engine.Run(2.5f);
            Assert.True(Manager == null);
            Engine.Run(1f);
            Assert.True(Manager != null);
        }

        [Fact]
        public void StarsFollowWastedMovesNeverGoDownAndEveryThirdFinishShowsAnAd()
        {
            Start();
            Click("Play 1", "ANIMALS", "Level 1");
            Trace("OSO");
            string[] wrong = { "SOO", "OOS", "SOO" };
            (string quality, string stars)[] expected = { ("¡ESTUPENDO!", "Star 1=star | Star 2=star | Star 3=star"), ("¡BUENO!", "Star 1=star | Star 2=star"), ("¡BUENO!", "Star 1=star") };
            for (int wasted = 1; wasted <= 3; wasted++)
            {
                Click("Replay");
                for (int i = 0; i < wasted; i++)
                    Trace(wrong[i]);
                Trace("OSO");
                Assert.Contains("Quality=" + expected[wasted - 1].quality, Screen);
                // Ending the expected text with a newline makes sure no further star follows the
                // listed ones.
                Assert.Contains("Empty Star 3=empty star | " + expected[wasted - 1].stars + System.Environment.NewLine, Screen);
                // The saved star number stays 4 from the first perfect round, because a worse
                // replay never lowers it.
                Assert.Equal(4, JsonHelper.FromJson<LevelStatus_Json>(PlayerPrefs.GetString("ANIMALES"))[0].starNumber);
                // Counting finishes, the first OSO is one and the replays are two to four. Only
                // the third finish prints an interstitial ad, and that replay is the one with two
                // wasted moves.
                Assert.Equal(wasted == 2 ? 1 : 0, System.Text.RegularExpressions.Regex.Matches(Output(), "ad: interstitial").Count);
            }
        }

        [Fact]
        public void SavedStatusAndHintsKeepUnitysJsonForm()
        {
            string status = JsonHelper.ToJson(new[] { new LevelStatus_Json(1) { starNumber = 4, moveRecord = 2 } });
            // The array is wrapped in an Items object, and unlock comes from the constructor
            // argument.
            Assert.Equal("{\"Items\":[{\"unlock\":1,\"starNumber\":4,\"moveRecord\":2}]}", status);
            Assert.Equal(2, JsonHelper.FromJson<LevelStatus_Json>(status)[0].moveRecord);

            string hints = JsonHelper.ToJson(new[] { new WordInDictionary { content = "EL PERRO", hintList = new byte[] { 1, 0, 1 } } });
            // The byte array is written as a list of numbers, not as a base64 string, and reads
            // back to the same bytes.
            Assert.Equal("{\"Items\":[{\"content\":\"EL PERRO\",\"hintList\":[1,0,1]}]}", hints);
            Assert.Equal(new byte[] { 1, 0, 1 }, JsonHelper.FromJson<WordInDictionary>(hints)[0].hintList);
        }

        [Fact]
        public void FinishingTheLastLevelSavesAndNextGoesToTheLevelList()
        {
            Start();
            SaveLevels("ANIMALES", (1, 0), (1, 0), (1, 0), (1, 0), (1, 0));
            Click("Play 1", "ANIMALS", "Level 5");
            Trace("VERDE");
            Trace("COCODRILO");
            // Both words in two moves save star number 4 for the fifth level, index 4.
            Assert.Equal(4, JsonHelper.FromJson<LevelStatus_Json>(PlayerPrefs.GetString("ANIMALES"))[4].starNumber);

            Click("Next Level");
            // After the last level, Next Level goes back to the level list, where Level 5 now has
            // its check.
            Assert.Contains("[Level 5] [Back]", Screen);
            Assert.Contains("Level 5 check=check", Screen);
        }
    }
}
