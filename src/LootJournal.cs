/*
 * Keeps the newest journal lines in a list and rewrites the whole text each time a line is added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The message journal: the last maxLines lines. Scene: on an active HUD object; text.
/// </summary>
public class LootJournal : MonoBehaviour
{
    private static LootJournal _instance;

    public static LootJournal Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LootJournal>();
            }
            return _instance;
        }
    }

    public Text text;
    public int maxLines = 5;

    private List<string> lines = new List<string>();

    public void AddText(string line)
    {
        AddText(line, null, string.Empty);
    }

    public void AddText(string line, Sprite sprite)
    {
        AddText(line, sprite, string.Empty);
    }

    /// <summary>
    /// The sprite is not used, and extra is appended straight onto line. Each call adds exactly one
    /// line, so with maxLines 5 the sixth call drops the first.
    /// </summary>
    public void AddText(string line, Sprite sprite, string extra)
    {
        lines.Add(line + extra);
        if (lines.Count > maxLines)
        {
            lines.RemoveAt(0);
        }
        text.text = string.Join("\n", lines);
    }
}
