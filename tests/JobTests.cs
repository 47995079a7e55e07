/*
 * Plays the example game the way a player would, one test per task. Each test starts through the
 * Tests.Game helpers, clicks buttons by their labels and traces letters on the board. It then
 * checks the rendered screen text, the printed sound and ad lines, the slots, the manager's fields
 * and what PlayerPrefs holds. Saved progress is seeded with SaveLevels before the package list is
 * opened. Its pairs are an unlock flag and a star number, as the saved starNumber and unlock of
 * FinishingGradesPaysUnlocksAndSaves show. Restart checks that what was set survives a new launch.
 */
using System.IO;
using System.Linq;
using ALSAFEN;
using Example;
using GameToolkit.Localization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Tests.Game;

namespace Tests
{
    /// <summary>One test for each thing a player does, through the example's own scenes.</summary>
    public class JobTests
    {
        [Fact]
        public void StartDownloadsTheWordsAndOpensTheGame()
        {
            Fresh(Server(0), cachedWords: false);
            Load(0);

            // The download is cached under persistentDataPath, and its path is remembered under
            // JsonFilePath. Both are compared byte for byte with WordsFile.
            string cached = Path.Combine(Application.persistentDataPath, "SpanishWords.json");
            Assert.Equal(File.ReadAllText(WordsFile), File.ReadAllText(cached));
            Assert.Equal(cached, PlayerPrefs.GetString("JsonFilePath"));
            Assert.NotNull(Manager);
            Assert.Equal(7, SetUpSameCategoryWords.Instance.Levels.Count);

            // A body that is not JSON is a failure: the game opens at once on the cached words.
            Fresh(Server(0, "<html></html>"));
            // SceneManager.LoadScene and one second of Engine.Run are used instead of Load. One
            // second is less than the three-second wait checked in RuleTests, so the bad body must
            // end the wait at once rather than by timeout.
            SceneManager.LoadScene(0);
            Engine.Run(1f);
            Assert.True(Manager != null);
            // The cache is compared again to show that the failed download left the earlier file
            // unchanged.
            Assert.Equal(File.ReadAllText(WordsFile), File.ReadAllText(Path.Combine(Application.persistentDataPath, "SpanishWords.json")));
            Assert.Equal(7, SetUpSameCategoryWords.Instance.Levels.Count);
        }

        [Fact]
        public void WordsGoToTheGroupOfTheirLetterCount()
        {
            Start();

            // letterGroupsNew is private, so it is read by reflection, and renaming the field
            // breaks this test.
            var groups = (System.Collections.Generic.List<LetterGroups>)typeof(SetUpSameCategoryWords)
                .GetField("letterGroupsNew", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(SetUpSameCategoryWords.Instance);
            WordsCategoryList_Json lists = SetUpSameCategoryWords.Instance.wordsCategoryList_Json;
            Assert.Equal(new[] { "OSO", "UVA", "OJO", "SOL", "GOL" }, lists._3Words);
            Assert.Equal(new[] { "EL PERRO", "ESPALDA", "SAXOFON" }, lists._7Words);
            // The order must match letterGroupsNew, whose third group holds the seven-letter
            // words, so it is not ascending length. Reordering either side pairs the wrong lists.
            var byGroup = new[] { lists._3Words, lists._4Words, lists._7Words, lists._5Words, lists._6Words, lists._8Words, lists._9Words,
                lists._10Words, lists._11Words, lists._12Words, lists._13Words, lists._14Words, lists._15Words };
            for (int g = 0; g < byGroup.Length; g++)
                for (int w = 0; w < byGroup[g].Count; w++)
                {
                    Words words = groups[g].wordsNumberInLevel.listOfWords[w];
                    string letters = string.Concat(words.letters.Select(l => l.Alphabet));
                    // Spaces take no tile. "EL PERRO" becomes "ELPERRO", seven letters, matching a
                    // seven-entry orderOfLetters.
                    string plain = byGroup[g][w].Replace(" ", "");
                    Assert.Equal(byGroup[g][w], words.content);
                    Assert.Equal(groups[g].wordsNumberInLevel.orderOfLetters.Length, plain.Length);
                    // A word's tiles may be stored back to front, so either reading is accepted;
                    // the message shows what was actually laid out.
                    Assert.True(letters == plain || letters == new string(plain.Reverse().ToArray()), letters);
                    // Every tile's sprite is named after its letter, which is how the right image
                    // is checked.
                    Assert.All(words.letters, l => Assert.Equal(l.Alphabet, l.sprite.name));
                }
        }

        [Fact]
        public void FirstLaunchGivesCoinsInSpanishWithMusic()
        {
            Start();

            // A first launch shows 50 coins and Spanish. Index 1 of CheckBoxes_CountrySelection is
            // the Spanish check and index 0 the English one.
            Assert.Contains("texts: Coins=50", Screen);
            Assert.Contains("Language=Spanish flag", Screen);
            Assert.True(Manager.CheckBoxes_CountrySelection[1].gameObject.activeSelf);
            Assert.False(Manager.CheckBoxes_CountrySelection[0].gameObject.activeSelf);
            Assert.True(SoundManager.Instance.menuBG.isPlaying);

            // After Restart the total is still 50, so the starting gift is not added a second
            // time.
            Restart();
            Assert.Equal(50, Manager.totalCoins);
            Assert.Contains("Coins=50", Screen);
        }

        [Fact]
        public void SettingsTurnMusicAndSoundOffAndSwapTheBackground()
        {
            Start();
            // Click takes several labels and presses them in order.
            Click("Settings", "Music");
            Assert.False(SoundManager.Instance.menuBG.isPlaying);
            Assert.Contains("Music=music off", Screen);

            Click("Sound");
            // The output is read once and thrown away, so the check below sees only what the next
            // clicks print.
            Output();
            Click("Background 2", "Back");
            // With sound off, none of these clicks prints a sound line.
            Assert.DoesNotContain("(sound:", Output());
            // The chosen background shows in the play button's label, "Play 2" instead of "Play
            // 1".
            Assert.Contains("[Play 2]", Screen);
            Assert.DoesNotContain("[Play 1]", Screen);

            // Music off, BGMStatus 0 and the second background all outlive a restart.
            Restart();
            Assert.False(SoundManager.Instance.menuBG.isPlaying);
            Assert.Equal(0, Manager.BGMStatus);
            Assert.Contains("[Play 2]", Screen);
        }

        [Fact]
        public void LanguageButtonsSetLanguageFlagChecksAndNames()
        {
            Start();
            Click("Language", "English");
            Assert.Equal(SystemLanguage.English, Localization.Instance.CurrentLanguage);
            Assert.Equal("English flag", Manager.LocalizationBtn.GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Contains("English check=check", Screen);
            Assert.DoesNotContain("Spanish check", Screen);
            Assert.Equal("ANIMALS", Manager.packagesArray[0].packageLevels[0].name);
            Assert.Equal("KITCHEN", Manager.packagesArray[1].packageLevels[3].name);

            Click("Spanish");
            Assert.Equal(SystemLanguage.Spanish, Localization.Instance.CurrentLanguage);
            Assert.Equal("Spanish flag", Manager.LocalizationBtn.GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Contains("Spanish check=check", Screen);
            Assert.Equal("ANIMAUX", Manager.packagesArray[0].packageLevels[0].name);

            // Each language shows the progress saved under its own label.
            SaveLevels("ANIMALES", (1, 4), (1, 0), (1, 0), (0, 0), (0, 0));
            Click("English", "Back", "Play 1");
            Assert.Contains("ANIMALS score=0/15", Screen);
            Click("Back", "Language", "Spanish", "Back", "Play 1");
            Assert.Contains("ANIMALS score=3/15", Screen);
        }

        [Fact]
        public void PackagesShowScoreLockAndOpenTheirLevels()
        {
            Start();
            // The score sums shown stars over five levels of three: star numbers 4, 3 and 1 give 3
            // + 3 + 1 = 7 of 15.
            SaveLevels("ANIMALES", (1, 4), (1, 3), (1, 1), (0, 0), (0, 0));
            Click("Play 1");
            Assert.Contains("ANIMALS score=7/15", Screen);
            Assert.Contains("FACE score=0/15", Screen);
            Assert.Contains("[KITCHEN (locked)]", Screen);
            Assert.Contains("KITCHEN lock=lock", Screen);
            Click("Back");
            // Setting PAQUETE 2 to 1 is what unlocks KITCHEN once the list is reopened.
            PlayerPrefs.SetInt("PAQUETE 2", 1);
            Click("Play 1");
            Assert.Contains("[KITCHEN] [Back]", Screen);

            // The package object is found before clicking so that its level words can be read
            // after it has loaded them.
            LoadDataFromJson animals = Find<LoadDataFromJson>().First(p => p.name == "ANIMALS");
            Click("ANIMALS");
            Assert.Contains("texts: Package=PAQUETE 1 | Category=ANIMALES", Screen);
            Assert.Contains("[Level 5 (locked)]", Screen);
            Assert.Equal(new[] { "OSO", "GATO", "EL PERRO", "ELEFANTE", "COCODRILO VERDE" }, animals.levelContentsNew.Select(c => c.content));
        }
    
        [Fact]
        public void LevelsShowLockAndStarsAndStartWithTilesAndEmptySlots()
        {
            Start();
            SaveLevels("ANIMALES", (1, 4), (1, 2), (1, 0), (0, 0), (0, 0));
            Click("Play 1", "ANIMALS");
            // Star number 4 shows three stars with a big one in the middle. Star number 2 shows
            // two stars and an empty third. Only played levels get a check.
            Assert.Contains("Level 1 star 1=star | Level 1 star 2=big star | Level 1 star 3=star | Level 1 check=check", Screen);
            Assert.Contains("Level 2 star 1=star | Level 2 star 2=star | Level 2 star 3=empty star | Level 2 check=check", Screen);
            Assert.DoesNotContain("Level 3 check", Screen);
            Assert.Contains("[Level 4 (locked)]", Screen);
            Assert.Contains("Level 4 lock=lock", Screen);

            Click("Level 3");
            // Tiles come in any order, so they are sorted ordinally before comparing with the
            // letters of "EL PERRO" without the space.
            Assert.Equal("EELOPRR", string.Concat(Player.Tiles().Select(t => t.Alphabet).OrderBy(a => a, System.StringComparer.Ordinal)));
            // One slot per letter, seven for "ELPERRO", all empty at the start.
            Assert.Equal("_______", Slots);
            Assert.Contains("texts: Title=ANIMALES", Screen);
        }

        [Fact]
        public void TracingFindsWordsAndCountsMoves()
        {
            Start();
            SaveLevels("ANIMALES", (1, 0), (1, 0), (1, 0), (0, 0), (0, 0));
            SaveLevels("MUSICA", (1, 0), (1, 0), (1, 0), (1, 0), (1, 0));
            Click("Play 1", "ANIMALS", "Level 3");

            Output();
            Trace("ORP");
            // A wrong trace plays sfxWrongAnswer.
            Assert.Contains("(sound: sfxWrongAnswer)", Output());
            Trace("PERRO");
            // A found word fills its own slots: PERRO takes places three to seven of ELPERRO.
            Assert.Equal("__PERRO", Slots);
            // The five tiles of a found word stay selected.
            Assert.Equal(5, Player.Tiles().Count(t => t.IsSelected));
            Trace("LE");
            Trace("EL");
            // Finishing with one move more than the two words grades ¡ESTUPENDO! rather than
            // ¡Perfecto!.
            Assert.Contains("Quality=¡ESTUPENDO! | Moves=3", Screen);

            Click("Levels", "Back", "COLORS", "Level 5");
            Trace("LIRA");
            Assert.Equal("__LIRA", Slots);
            Trace("LA");
            // Two words in two moves is ¡Perfecto!.
            Assert.Contains("Quality=¡Perfecto! | Moves=2", Screen);
        }

        [Fact]
        public void FinishingGradesPaysUnlocksAndSaves()
        {
            Start();
            Click("Play 1", "ANIMALS", "Level 1");
            Trace("OSO");

            // Finishing shows the end buttons.
            Assert.Contains("[Levels] [Replay] [Next Level]", Screen);
            Assert.Contains("Quality=¡Perfecto!", Screen);
            // A perfect round gives star number 4, with the big middle star.
            Assert.Contains("Star 1=star | Big Star 2=big star | Star 3=star", Screen);
            // 50 starting coins plus 10 for the finish make 60.
            Assert.Equal(60, Manager.totalCoins);
            LevelStatus_Json[] saved = JsonHelper.FromJson<LevelStatus_Json>(PlayerPrefs.GetString("ANIMALES"));
            // The level is saved with star number 4, and the next level is saved unlocked.
            Assert.Equal((4, 1), (saved[0].starNumber, saved[1].unlock));

            Click("Levels");
            Assert.Contains("[Level 2]", Screen);
            Restart();
            Click("Play 1");
            // After a restart, the saved star number 4 counts as 3 of 15.
            Assert.Contains("ANIMALS score=3/15", Screen);
        }

        [Fact]
        public void HintCostsCoinsAndRevealsSlotsInColumnOrder()
        {
            Start();
            SaveLevels("ANIMALES", (1, 0), (1, 0), (1, 0), (0, 0), (0, 0));
            Click("Play 1", "ANIMALS", "Level 3", "Hint");
            // One hint costs 10 coins, 50 down to 40, and reveals E.
            Assert.Equal("E______", Slots);
            Assert.Equal(40, Manager.totalCoins);
            Click("Hint");
            // The second hint reveals P in the third slot, skipping L, so reveals do not go left
            // to right.
            Assert.Equal("E_P____", Slots);

            PlayerPrefs.SetInt("coins", 0);
            Restart();
            Click("Play 1", "ANIMALS", "Level 3");
            // Revealed letters are saved and come back after a restart.
            Assert.Equal("E_P____", Slots);
            Click("Hint");
            // With 0 coins a hint reveals nothing and takes nothing.
            Assert.Equal("E_P____", Slots);
            Assert.Equal(0, Manager.totalCoins);

            PlayerPrefs.SetInt("coins", 60);
            Restart();
            Click("Play 1", "COLORS", "Level 1");
            // Three hints from 60 coins reveal D, R and M of DOREMI one at a time.
            foreach (string slots in new[] { "D_____", "D_R___", "D_R_M_" })
            {
                Click("Hint");
                Assert.Equal(slots, Slots);
            }
            Restart();
            Click("Play 1", "COLORS", "Level 1");
            Assert.Equal("D_R_M_", Slots);
            Trace("DO");
            // Tracing DO fills O beside the hinted D.
            Assert.Equal("DOR_M_", Slots);
            Click("Hint", "Hint");
            // The last two hints fill only E and I, skipping slots that are already filled.
            Assert.Equal("DOREMI", Slots);
        }

        [Fact]
        public void UndoTakesBackTheLastWord()
        {
            Start();
            SaveLevels("ANIMALES", (1, 0), (1, 0), (1, 0), (0, 0), (0, 0));
            // Undo with nothing traced changes nothing.
            Click("Play 1", "ANIMALS", "Level 3", "Undo");
            Assert.Equal("_______", Slots);

            Trace("PERRO");
            Click("Undo");
            Assert.Equal("_______", Slots);
            Click("Hint");
            Trace("EL");
            Assert.Equal("EL_____", Slots);
            Click("Undo");
            // Undo takes back the traced EL and unselects its tiles, but the hinted E stays.
            Assert.Equal("E______", Slots);
            Assert.DoesNotContain(Player.Tiles(), t => t.IsSelected);
            Trace("EL");
            Assert.False(Manager.EndGame);
            Trace("PERRO");
            // The level ends only when every word is found.
            Assert.True(Manager.EndGame);
            Assert.Contains("[Next Level]", Screen);
        }

        [Fact]
        public void NavigationResetsReplaysAdvancesAndGoesBack()
        {
            Start();
            SaveLevels("ANIMALES", (1, 0), (1, 0), (1, 0), (0, 0), (0, 0));
            Click("Play 1", "ANIMALS", "Level 3");
            Trace("EL");
            // Reset empties all slots and unselects every tile.
            Click("Reset");
            Assert.Equal("_______", Slots);
            Assert.DoesNotContain(Player.Tiles(), t => t.IsSelected);
            Click("Next");
            // Next before finishing shows the level list, where Level 4 is still locked.
            Assert.Contains("[Level 3] [Level 4 (locked)]", Screen);

            Click("Level 1");
            Trace("OSO");
            Click("Replay");
            // Replay gives the same level again with empty slots and hides Next Level until it is
            // finished.
            Assert.Equal("___", Slots);
            Assert.DoesNotContain("[Next Level]", Screen);
            Trace("OSO");
            Click("Next Level");
            // Next Level opens Level 2, which has four slots and four tiles.
            Assert.Equal("____", Slots);
            Assert.Equal(4, Player.Tiles().Count);

            Click("Back");
            Assert.Contains("[Level 1] [Level 2] [Level 3] [Level 4 (locked)]", Screen);
            Click("Back");
            Assert.Contains("[ANIMALS]", Screen);
            // The output is read and thrown away so that only the last Back's output is searched.
            Output();
            Click("Back");
            // Going back from the package list to the menu shows an interstitial ad.
            Assert.Contains("(ad: interstitial", Output());
            Assert.Contains("[Play 1]", Screen);
        }

        [Fact]
        public void FreeButtonsRewardedVideoAddsCoins()
        {
            Start();
            Click("Free");
            Assert.Contains("(ad: rewarded video", Output());
            // A rewarded video adds 10 coins, 50 to 60, and the label shows the new total at once.
            Assert.Equal(60, Manager.totalCoins);
            Assert.Contains("Coins=60", Screen);
        }
    }
}
