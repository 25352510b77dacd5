// Stand-in for the localization library: LocalizationService gives the chosen language's text for a
// key, read from the plain data file Localization.json that ships with the game's scripts.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace Localization
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null) instance = FindObjectOfType<T>() ?? new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }
    }

    public class LocalizationService : MonoSingleton<LocalizationService>
    {
        static Dictionary<string, Dictionary<string, string>> texts;

        public string Localization { get; set; } = "English";

        public string GetTextByKey(string key)
        {
            texts ??= JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(
                File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Localization.json")));
            return texts[Localization].TryGetValue(key, out var text) ? text : key;
        }
    }
}
