/*
 * Builds the game's two scenes in code and registers them with Engine by build index: scene 0
 * holds only the server request and the splash, scene 1 the whole game. The game builder creates
 * each object, adds its components and fills their fields at once, wiring every panel, label and
 * button into the single GameManager and each button's click to one of its handlers. Engine runs a
 * builder while its loading flag is set, so no Awake or OnEnable runs until the builder returns,
 * and fields set after AddComponent are already in place when the scripts wake.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ALSAFEN;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The game's two scenes, made in code as the engine makes them from the scene files: the
    /// objects, their components and the field values that the game reads. Art is blank: a sprite
    /// is only a name.
    /// </summary>
    public static class Scenes
    {
        /// <summary>Room in each word group for the server's words of that length.</summary>
        private const int WordsPerGroup = 10;

        /// <summary>
        /// Must run before a scene is requested; the splash builder captures serverAddress, so
        /// every load of scene 0 gets the same address.
        /// </summary>
        public static void Register(string serverAddress)
        {
            Engine.RegisterScene(0, () => BuildSplash(serverAddress));
            Engine.RegisterScene(1, BuildGame);
        }

        private static void BuildSplash(string serverAddress)
        {
            // Setting the field right after AddComponent is early enough, because ServerRequest's
            // Awake only runs once the builder has returned.
            new GameObject("Server Request").AddComponent<ServerRequest>().serverAddress = serverAddress;
            new GameObject("Splash").AddComponent<Splash>();
        }

        private static void BuildGame()
        {
            GameManager gm = new GameObject("Game Manager").AddComponent<GameManager>();
            gm.firstTimeCoins = 50;
            gm.rewardedCoins = 10;
            SoundManager sound = new GameObject("Sound Manager").AddComponent<SoundManager>();
            // Every public field declared on SoundManager itself gets a child object named after
            // it, with its own AudioSource; DeclaredOnly keeps out inherited public fields such as
            // Behaviour.enabled, which could not hold an AudioSource. A declared public field of
            // any other type would make SetValue throw.
            foreach (FieldInfo field in typeof(SoundManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                field.SetValue(sound, Make(field.Name, sound.transform).AddComponent<AudioSource>());
            new GameObject("Ads").AddComponent<CharboostAdController>();
            LevelGenerator generator = new GameObject("Level Generator").AddComponent<LevelGenerator>();
            gm.levelGenerator = generator;
            SetUpSameCategoryWords wordsSetup = new GameObject("Words Setup").AddComponent<SetUpSameCategoryWords>();
            // One blank sprite per LETTER name, in the order Enum.GetNames returns them, which is
            // by value.
            wordsSetup.alphabetsSprites = Enum.GetNames(typeof(LETTER)).Select(letter => new Sprite(letter)).ToList();
            gm.menuBackground = new GameObject("Menu Background");
            gm.inGameBackground = Make("In Game Background", null, false);
            Transform canvas = new GameObject("Canvas").transform;

            // The assignment in the parentheses stores the panel in GameManager and yields it, so
            // its transform can parent the panel's contents; the other panels follow the same
            // pattern.
            Transform home = (gm.homeUI = Make("Home", canvas)).transform;
            gm.homeCoins = Label("Coins", home).gameObject;
            gm.playButton1 = ButtonOf("Play 1", home, gm.PlayButton_Onclick).gameObject;
            gm.playButton2 = ButtonOf("Play 2", home, gm.PlayButton_Onclick).gameObject;
            gm.playButton1.SetActive(false);
            gm.playButton2.SetActive(false);
            ButtonOf("Settings", home, gm.SettingsBtn_Onclick);
            Button language = ButtonOf("Language", home, gm.LocalizeBtn_Onclick);
            gm.LocalizationBtn = language.gameObject;
            // The Language button carries an Image beside its Button; the flag sprites are listed
            // English first, the same order as the language checkboxes below.
            language.gameObject.AddComponent<Image>();
            gm.Flags = new[] { new Sprite("English flag"), new Sprite("Spanish flag") };
            ButtonOf("More Games", home, gm.MoreGameBtn_Onclick);
            ButtonOf("Shop", home, gm.ShopBtn_Onclick);
            ButtonOf("Email", home, gm.EmailBtn_Onclick);
            ButtonOf("Game Center", home, gm.GameCenterBtn_Onclick);
            ButtonOf("Free", home, gm.FreeBtn_Onclick);

            Transform settings = (gm.settingsUI = Make("Settings", canvas, false)).transform;
            gm.BGMIcon = ButtonOf("Music", settings, gm.BGMButton_Onclick).gameObject.AddComponent<Image>();
            gm.BGMCheck = Mark("Music check", settings, "check");
            gm.BGMOn = new Sprite("music on");
            gm.BGMOff = new Sprite("music off");
            gm.SFXIcon = ButtonOf("Sound", settings, gm.SFXButton_Onclick).gameObject.AddComponent<Image>();
            gm.SFXCheck = Mark("Sound check", settings, "check");
            gm.SFXOn = new Sprite("sound on");
            gm.SFXOff = new Sprite("sound off");
            ButtonOf("Background 1", settings, () => gm.BackgroundButton_Onclick(1));
            gm.bg1Check = Mark("Background 1 check", settings, "check");
            ButtonOf("Background 2", settings, () => gm.BackgroundButton_Onclick(2));
            gm.bg2Check = Mark("Background 2 check", settings, "check");
            ButtonOf("Back", settings, gm.BackToHomeButton_Onclick);

            Transform languages = (gm.LocaliztionUI = Make("Languages", canvas, false)).transform;
            ButtonOf("English", languages, gm.EnglishBtn_Onclick);
            ButtonOf("Spanish", languages, gm.FrenchBtn_Onclick);
            gm.CheckBoxes_CountrySelection = new[] { Mark("English check", languages, "check").transform, Mark("Spanish check", languages, "check").transform };
            ButtonOf("Back", languages, gm.BackToHomeButton_Onclick);

            // Two packages of three and four levels, seven in all, one for each category button
            // built below.
            gm.packagesArray = new[]
            {
                new Packages { packageLabel = "PAQUETE 1", packageLevels = new[] { new PackageLevels(), new PackageLevels(), new PackageLevels() } },
                new Packages { packageLabel = "PAQUETE 2", packageLevels = new[] { new PackageLevels(), new PackageLevels(), new PackageLevels(), new PackageLevels() } },
            };
            Transform packages = (gm.packageUI = Make("Packages", canvas, false)).transform;
            string[] names = { "ANIMALS", "FRUITS AND VEGETABLES", "BODY", "FACE", "ORGANS", "COLORS", "KITCHEN" };
            string[] spanishLabels = { "ANIMALES", "FRUTAS Y VERDURAS", "CUERPO HUMANO", "PLAYA", "DEPORTES", "MUSICA", "LITERATURA" };
            // names and spanishLabels are read with the same index, so both must keep seven
            // entries in step. i also picks the package, 0 for the first three categories and 1
            // for the rest, so i = 3 (FACE) is labelled PAQUETE 2; every category but the last
            // starts unlocked.
            for (int i = 0; i < names.Length; i++)
            {
                // Declared before the button so that its click lambda can capture the variable;
                // the lambda reads it at click time, by which point it holds the component added a
                // few lines below.
                LoadDataFromJson package = null;
                Button button = ButtonOf(names[i], packages, () => package.OnLevelButtonClicked());
                // Tags run from Level1 to Level7, taken from i + 1.
                button.gameObject.tag = "Level" + (i + 1);
                package = button.gameObject.AddComponent<LoadDataFromJson>();
                package.button = button;
                package.packageIsUnlocked = i < names.Length - 1;
                package.packageLabel = gm.packagesArray[i < 3 ? 0 : 1].packageLabel;
                package.levelsLabel = package.InGameLabel = spanishLabels[i];
                package.scoreTxt = Label(names[i] + " score", button.transform);
                package.scoreBg = package.scoreTxt.gameObject;
                package.lockIcon = Mark(names[i] + " lock", button.transform, "lock");
                package.levelGenerator = generator.gameObject;
            }
            ButtonOf("Back", packages, gm.BackToHomeButton_Onclick);

            Transform levels = (gm.packageLevelsUI = Make("Levels", canvas, false)).transform;
            gm.packageLable = Label("Package", levels);
            gm.levelsLabel = Label("Category", levels);
            gm.levels = new LevelScript[5];
            for (int i = 0; i < 5; i++)
            {
                // A fresh copy for each pass: a lambda capturing the loop variable i would see its
                // final value 5, and every button would call PrepareToPlay(6).
                int number = i + 1;
                // Same late binding as the package buttons: the lambda reads level at click time.
                LevelScript level = null;
                Button button = ButtonOf("Level " + number, levels, () => level.PrepareToPlay(number));
                level = gm.levels[i] = button.gameObject.AddComponent<LevelScript>();
                level.button = button;
                level.emptyStar = new Sprite("empty star");
                level.normalStar = new Sprite("star");
                level.bigStar = new Sprite("big star");
                Transform stars = Make("Level " + number + " stars", button.transform).transform;
                level.stars = Enumerable.Range(1, 3).Select(s => Make("Level " + number + " star " + s, stars).AddComponent<Image>()).ToArray();
                level.CheckBox = Mark("Level " + number + " check", button.transform, "check").transform;
                level.lockIcon = Mark("Level " + number + " lock", button.transform, "lock");
            }
            // The Levels panel's Back goes to the packages, not home.
            ButtonOf("Back", levels, gm.BackToPackageButton_Onclick);

            // The word groups are parented here at the end, each one inactive.
            Transform board = (gm.lowestTierInGameUI = Make("Board", canvas, false)).transform;
            gm.drawingStringTxt = Label("Drawing", board);
            Transform inGame = (gm.highestTierInGameUI = Make("In Game", canvas, false)).transform;
            gm.InGameLabel = Label("Title", inGame);
            gm.inGameTranslationLabel = Label("Translation", inGame);
            gm.inGameCoins = Label("Coins", inGame).gameObject;
            ButtonOf("Hint", inGame, gm.HintBtn_Onclick);
            ButtonOf("Undo", inGame, gm.UndoBtn_Onclick);
            ButtonOf("Reset", inGame, gm.ResetBtn_Onclick);
            ButtonOf("Next", inGame, gm.NextBtn_Onclick);
            ButtonOf("Back", inGame, gm.BackToLevelButton_Onclick);
            ButtonOf("Free", inGame, gm.FreeBtn_Onclick);

            gm.fadeImgUI = Make("Fade", canvas, false);
            Transform result = (gm.resultBoardUI = Make("Result Board", canvas, false)).transform;
            gm.qualityTxt = Label("Quality", result);
            gm.moveTxt = Label("Moves", result);
            gm.previousRecordTxt = Label("Previous Record", result);
            // The result stars start hidden; the middle position has both a normal and a big
            // variant, empty and filled.
            gm.emptyStar1 = Mark("Empty Star 1", result, "empty star");
            gm.emptyStar2 = Mark("Empty Star 2", result, "empty star");
            gm.bigEmptyStar2 = Mark("Empty Big Star 2", result, "empty big star");
            gm.emptyStar3 = Mark("Empty Star 3", result, "empty star");
            gm.resultStar1 = Mark("Star 1", result, "star");
            gm.resultStar2 = Mark("Star 2", result, "star");
            gm.resultBigStar2 = Mark("Big Star 2", result, "big star");
            gm.resultStar3 = Mark("Star 3", result, "star");
            ButtonOf("Levels", result, gm.LevelBtn_Onclick);
            ButtonOf("Replay", result, gm.ReplayBtn_Onclick);
            ButtonOf("Next Level", result, gm.NextBtn2_Onclick);
            gm.victoryNotification = new[] { "Victory 1", "Victory 2" }.Select(n => Make(n, canvas, false).AddComponent<Animation>()).ToArray();

            // Built last, once the board exists. The generator gets the groups as an array and the
            // words setup as a list, but both hold the same LetterGroups objects, so a change made
            // through one is seen by the other.
            List<LetterGroups> groups = WordGroups(board);
            // The private field names must match exactly: GetField gives null for a wrong name,
            // and SetValue then throws.
            SetField(generator, "letterGroups", groups.ToArray());
            SetField(wordsSetup, "letterGroupsNew", groups);
        }

        /// <summary>
        /// The thirteen word groups, 3 to 15 letters, in SetUpSameCategoryWords' order; the tiles and
        /// slots are made from three prefabs kept under an inactive holder.
        /// </summary>
        private static List<LetterGroups> WordGroups(Transform board)
        {
            // The holder is an inactive root, so the prefabs never wake and never appear in
            // Player's searches. Their own flags stay set, so a copy made from them comes out
            // active.
            Transform prefabs = Make("Prefabs", null, false).transform;
            GameObject emptyBlock = Make("Empty Block", prefabs);
            emptyBlock.AddComponent<SpriteRenderer>();
            // The tile prefab has a LetterScript, a sprite renderer, an Animation handed to the
            // script's private anim field, and a Letter child with its own renderer.
            GameObject tile = Make("Tile", prefabs);
            LetterScript letterScript = tile.AddComponent<LetterScript>();
            tile.AddComponent<SpriteRenderer>();
            SetField(letterScript, "anim", tile.AddComponent<Animation>());
            Make("Letter", tile.transform).AddComponent<SpriteRenderer>();
            // The slot prefab keeps its script one level down, on Slot Letter, which is why Player
            // reaches it with GetComponentInChildren.
            GameObject slot = Make("Slot", prefabs);
            slot.AddComponent<SpriteRenderer>();
            GameObject slotLetter = Make("Slot Letter", slot.transform);
            MiniLetterScript miniLetter = slotLetter.AddComponent<MiniLetterScript>();
            slotLetter.AddComponent<SpriteRenderer>();
            SetField(miniLetter, "anim", slotLetter.AddComponent<Animation>());
            Make("Letter", slotLetter.transform).AddComponent<SpriteRenderer>();

            var groups = new List<LetterGroups>();
            // List position follows SetUpSameCategoryWords, which is why 7 sits between 4 and 5;
            // for example, groups[2] is the seven-letter group.
            foreach (int letters in new[] { 3, 4, 7, 5, 6, 8, 9, 10, 11, 12, 13, 14, 15 })
            {
                // Tiles are laid on a grid four wide, with rows going down: letter j sits at (j %
                // 4, -(j / 4)), so with seven letters j = 5 is at (1, -1) and the second row holds
                // three tiles. Each of the WordsPerGroup words starts as that many blank Letter
                // entries.
                var words = new WordsNumberInLevel
                {
                    emptyBlockLetterPrefab = emptyBlock,
                    letterBlockPrefab = tile,
                    miniEmptyBlockPrefab = slot,
                    miniOutsideSprite = new Sprite("slot end"),
                    miniInsideSprite = new Sprite("slot"),
                    orderOfLetters = Enumerable.Range(0, letters).Select(j => new OrderOfLetters { coordinate_X = j % 4, coordinate_Y = -(j / 4) }).ToArray(),
                    listOfWords = Enumerable.Range(0, WordsPerGroup).Select(_ => new Words { letters = Enumerable.Range(0, letters).Select(__ => new Letter()).ToArray() }).ToList(),
                };
                // Each group sits inactive under the board, with its tile section and its slot
                // section as active children, the main one tagged with its count, such as 7 Words.
                Transform group = Make(letters + " Words group", board, false).transform;
                GameObject main = Make(letters + " Words", group);
                main.tag = letters + " Words";
                groups.Add(new LetterGroups { wordsNumberInLevel = words, mainSectionTransform = main.transform, miniSectionTransform = Make(letters + " Words slots", group).transform });
            }
            return groups;
        }

        /// <summary>
        /// Sets the parent first, then the state; a null parent makes a root. Inside a builder,
        /// SetActive sends no messages, since nothing has woken yet.
        /// </summary>
        private static GameObject Make(string name, Transform parent, bool active = true)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.SetParent(parent);
            gameObject.SetActive(active);
            return gameObject;
        }

        private static Text Label(string name, Transform parent) => Make(name, parent).AddComponent<Text>();

        private static Button ButtonOf(string name, Transform parent, Action onClick)
        {
            Button button = Make(name, parent).AddComponent<Button>();
            button.onClick.AddListener(onClick);
            return button;
        }

        /// <summary>A check mark, star or lock: an image that the game shows or hides.</summary>
        private static GameObject Mark(string name, Transform parent, string sprite)
        {
            // Marks start hidden; the sprite is a blank Sprite that carries only the given name.
            GameObject mark = Make(name, parent, false);
            mark.AddComponent<Image>().sprite = new Sprite(sprite);
            return mark;
        }

        /// <summary>Sets a private [SerializeField] field, as the engine does when it loads a scene.</summary>
        private static void SetField(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
