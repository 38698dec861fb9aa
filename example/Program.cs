/*
 * Sets the data folder to ./data, or to the path after --data, creates it and makes it
 * persistentDataPath. It then registers the scenes, loads scene 0 and feeds each stdin line to
 * Commands until input ends or "quit".
 */
using System;
using System.IO;
using UnityEngine;

namespace Example;

public static class Program
{
    public static void Main(string[] args)
    {
        string data = Path.Combine(Directory.GetCurrentDirectory(), "data");
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data")
                data = Path.GetFullPath(args[i + 1]);
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        Scenes.Register();
        Host.LoadScene(0);
        var commands = new Commands(Console.Out);
        string line;
        while ((line = Console.ReadLine()) != null && commands.Run(line))
        {
        }
    }
}
