using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the program's start as a user does: its scenes on the stand-ins, with a saved-data file of the test's own.
public static class Game
{
    // Starts the program afresh on the given saved data (new data when none) and runs it to the main menu.
    public static string Start(string prefs = null)
    {
        LPayment.TestPaid = false;
        GMGSDK.GMGSDK.TestWatched = false;
        EngineHost.PlayerPrefsPath = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        EngineHost.Reset();
        return Printed(() => { Program.Boot(); Console.Write(Program.Menu()); });
    }

    // Typed commands, as the start reads them; returns what they print.
    public static string Do(params string[] commands)
    {
        return Printed(() => { foreach (string command in commands) Console.Write(Program.Run(command)); });
    }

    // What the program prints (its own lines and the game's log) while the action runs.
    static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    public static int Count(ItemEnum item)
    {
        return LItemManager.Instance.GetItem((int)item).Count;
    }
}
