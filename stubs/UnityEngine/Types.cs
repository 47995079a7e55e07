// Stand-in for the Unity engine's value types, assets, components and services that the game
// calls: Vector3, Sprite, SpriteRenderer, Animation, AudioSource, Debug, Random, Application,
// PlayerPrefs, JsonUtility, ScriptableObject, SystemLanguage and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public class ScriptableObject : Object { }

    /// <summary>An image asset; here only its name.</summary>
    public class Sprite : Object
    {
        /// <summary>
        /// Unity's Sprite has no public constructor and is made through Sprite.Create; this stub
        /// builds one from a name alone.
        /// </summary>
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipY;
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Always returns true and animates nothing, whereas Unity returns false when no clip of
        /// that name can be played.
        /// </summary>
        public bool Play(string animation) => true;
    }

    /// <summary>A sound; playing one prints its name, which is how the player hears it.</summary>
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("(sound: " + name + ")");
        }

        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Only these two values exist here; Unity's enum lists many more languages.
    /// </summary>
    public enum SystemLanguage { English, Spanish }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Application
    {
        private static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in");

        /// <summary>Settable here, so that each run or test keeps its own files.</summary>
        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(path);
                return path;
            }
            set => path = value;
        }
    }

    /// <summary>Preferences kept in a file under persistentDataPath, written by Save and on quit.</summary>
    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store store;
        private static string loadedFrom;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Store Current
        {
            get
            {
                // Reloads from disk whenever persistentDataPath points somewhere else, which drops
                // any value not yet saved; Unity keeps one store for the application.
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    store = File.Exists(FilePath) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Current.ints.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Current.ints[key] = value;
        public static string GetString(string key, string defaultValue = "") => Current.strings.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => Current.strings[key] = value;
        public static void Save() => File.WriteAllText(FilePath, JsonConvert.SerializeObject(Current));

        /// <summary>
        /// Unity has no such member: the next access rereads the file, so values not yet saved are
        /// lost.
        /// </summary>
        internal static void Forget() => loadedFrom = null;
    }

    /// <summary>Unity's JSON form, handed on to Newtonsoft.Json: serialized fields only, byte arrays as numbers.</summary>
    public static class JsonUtility
    {
        private class FieldsOnly : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type) =>
                type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(Engine.Serialized)
                    .Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        private class BytesAsNumbers : JsonConverter<byte[]>
        {
            public override void WriteJson(JsonWriter writer, byte[] value, JsonSerializer serializer) => serializer.Serialize(writer, value.Select(b => (int)b));
            public override byte[] ReadJson(JsonReader reader, Type type, byte[] existing, bool hasExisting, JsonSerializer serializer) =>
                serializer.Deserialize<int[]>(reader)?.Select(b => (byte)b).ToArray();
        }

        private static JsonSerializerSettings Settings(bool pretty) => new JsonSerializerSettings
        {
            ContractResolver = new FieldsOnly(),
            Converters = { new BytesAsNumbers() },
            Formatting = pretty ? Formatting.Indented : Formatting.None,
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => JsonConvert.SerializeObject(obj, Settings(prettyPrint));
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, Settings(false));
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute() { }
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
