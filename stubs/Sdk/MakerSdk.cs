// Stand-in for the maker's own SDK, whose names the code hides (kept exactly as the code has them):
// settings and keys from the stand-in's own tables, an event dispatcher, the ads-data loader, and the
// balance-book loader that, with no cloud, reads each book from a local JSON copy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class zHAi1970Jw2293Swe1835KOuU
{
    public static class SDKInfo
    {
        /// <summary>Stand-in's own: the keys by their exact name; the start fills it.</summary>
        public static Dictionary<string, string> Keys = new Dictionary<string, string>();

        public static string GetKey(string name)
        {
            return Keys.TryGetValue(name, out string key) ? key : "";
        }
    }

    public static class krrdnwkkK4134m2294v9593crGnNQqA
    {
        public static string bundleIdentifier => Application.identifier;

        public static class Struct
        {
            public static string policy = "";
        }
    }
}

public static class gyMzZ6850k2483MPPtuKC2845VKWJsip
{
    static readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();

    public static void AddEventListener(string name, Action listener)
    {
        listeners.TryGetValue(name, out Action all);
        listeners[name] = all + listener;
    }

    public static void RemoveEventListener(string name, Action listener)
    {
        if (listeners.TryGetValue(name, out Action all))
            listeners[name] = all - listener;
    }

    /// <summary>Stand-in's own: what the SDK side calls to raise the event.</summary>
    public static void Dispatch(string name)
    {
        if (listeners.TryGetValue(name, out Action all))
            all?.Invoke();
    }
}

/// <summary>The ads-data loader: loads as AdsLoader (Ads.cs) does, not loaded.</summary>
public static class MbWuYt782321ln2486cHBlHr
{
    public static void AddOnLoadListener(Action<bool> listener)
    {
        AdsLoader.AddOnLoadListener(listener);
    }

    public static void RemoveOnLoadListener(Action<bool> listener)
    {
        AdsLoader.RemoveOnLoadListener(listener);
    }
}

/// <summary>
/// On the frame after a listener is added, it hears (book, false) for each local book file. A book is
/// <c>BooksFolder/book.json</c>: {"sheet": [ {row}, ... ], ...}.
/// </summary>
public static class oJexqTuf402jNad2498Loc4157wWVgSrKJeHl
{
    /// <summary>Stand-in's own: where the local copies of the books are.</summary>
    public static string BooksFolder = Path.Combine(AppContext.BaseDirectory, "books");

    static readonly List<Action<string, bool>> listeners = new List<Action<string, bool>>();

    public static void AddOnLoadListener(Action<string, bool> listener)
    {
        listeners.Add(listener);
        Host.Later(() =>
        {
            if (!Directory.Exists(BooksFolder))
                return;
            foreach (string file in Directory.GetFiles(BooksFolder, "*.json"))
                if (listeners.Contains(listener))
                    listener(Path.GetFileNameWithoutExtension(file), false);
        });
    }

    public static void RemoveOnLoadListener(Action<string, bool> listener)
    {
        listeners.Remove(listener);
    }

    public static T[] ReadSheet<T>(string book, string sheet)
    {
        string path = Path.Combine(BooksFolder, book + ".json");
        if (!File.Exists(path))
            return null;
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
        {
            if (!doc.RootElement.TryGetProperty(sheet, out JsonElement rows))
                return null;
            return rows.Deserialize<T[]>(new JsonSerializerOptions { IncludeFields = true });
        }
    }
}
