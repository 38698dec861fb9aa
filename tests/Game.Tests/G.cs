/*
 * Test helper that resets the host, points persistent data at a fresh temporary folder, registers
 * the example scenes, loads one and runs a few frames. The other helpers find objects by name,
 * press buttons, and read texts and inventory counts through the game's singletons. Play builds on
 * Load. Restart keeps the same folder, so whatever the game saved is read again.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the start does, in a fresh data folder, and acts as the player.</summary>
static class G
{
    /// <summary>
    /// The folder of the last Load: Restart and Reload keep it, and the next Load deletes it before
    /// making a new one.
    /// </summary>
    static string dir;

    public static void Load(string scene = "game", int frames = 2, Action prefs = null)
    {
        Host.Reset();
        if (dir != null && Directory.Exists(dir)) Directory.Delete(dir, true);
        dir = Directory.CreateTempSubdirectory("game-tests-").FullName;
        Application.persistentDataPath = dir;
        // Silences Debug and Android call printing for the rest of the test.
        Host.Quiet = true;
        Analytics.Flurry.Log.Clear();
        // Clears the private static isInited flags of Huq and CuebiqInit by reflection, so each
        // test starts them again.
        foreach (var t in new[] { typeof(Huq), typeof(CuebiqInit) })
            t.GetField("isInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // A fixed seed of 7 makes random draws repeat from run to run.
        UnityEngine.Random.InitState(7);
        // prefs runs after the new folder is set and before the scene loads, so what it sets up is
        // there at start.
        prefs?.Invoke();
        Example.Scenes.Register();
        Host.LoadScene(scene);
        Host.RunFrames(frames);
    }

    /// <summary>The game scene with the intro and the tutorial closed, as a player starts.</summary>
    public static void Play(Action prefs = null)
    {
        Load("game", 2, prefs);
        Press("btnIntroOk");
        Press("btnTutorOk");
    }

    /// <summary>Quits and starts again on the same data folder.</summary>
    public static void Restart()
    {
        Host.Reset();
        Example.Scenes.Register();
        Reload();
    }

    public static void Reload()
    {
        Host.LoadScene("game");
        Host.RunFrames(2);
    }

    public static GameObject O(string name) => Host.Find(name);
    public static T C<T>(string name) => O(name).GetComponent<T>();
    public static bool On(string name) => O(name).activeInHierarchy;
    public static string Txt(string name) => C<Text>(name).text;
    /// <summary>
    /// The button's name is the assert message, so a failed press names the button.
    /// </summary>
    public static void Press(string name) => Assert.True(Host.Press(O(name)), name);
    public static string Scene => SceneManager.GetActiveScene().name;
    public static string File(string name) => Path.Combine(Application.persistentDataPath, name);
    public static bool Near(Vector3 a, Vector3 b, float d = 0.01f) => (a - b).magnitude < d;

    public static GameController GC => GameController.Instance;
    public static PlayerData PD => GC.playerData;
    public static GameObject Player => O("FPSController");
    public static PlayerController PC => GC.playerController;
    public static InventoryBackpack Pack => InventoryBackpack.Instance;
    public static string Journal => LootJournal.Instance.text.text;
    public static string Mission => Txt("MissionText");

    public static string Id(string item) => ItemsSetup.Instance.GetStatsByName(item).itemID;
    public static int Has(string item) => Pack.GetItemCount(Id(item));
    public static void Give(string item, int n) => GC.LootTheItem(Id(item), n);
    public static InventoryItemPart View(Inventory inv, string item) => inv.itemsDictionary[Id(item)].part;

    /// <summary>Opens the inventory, clicks the item, picks the menu's action, closes what stays open.</summary>
    public static void Use(string item)
    {
        Press("btnInventory");
        View(Pack, item).ItemClick();
        Press("btnItemUse");
        // Press asserts that the press worked, so close is pressed only while the panel is still
        // active.
        if (On("InventoryPanel")) Press("btnCloseInventory");
    }

    /// <summary>
    /// Runs 0.1 seconds past one save interval, so one auto-save falls inside.
    /// </summary>
    public static void AutoSave() => Host.RunSeconds(GC.saver.saveEvery + 0.1f);

    /// <summary>Walks into the object, presses Loot and waits out the cooldown.</summary>
    public static void Loot(string obj)
    {
        Host.TriggerEnter(O(obj), Player);
        Press("btnLoot");
        Host.RunSeconds(1.6f);
    }
}
