using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the program's start as a user does: its scenes on the stand-ins, with a saved-data file of the test's own.
public static class Game
{
    // Starts the program afresh on the given saved data (new data when none) and runs it to the main menu;
    // settings, when given, changes the inspector settings of the first scene before its scripts start.
    public static string Start(string prefs = null, Action settings = null)
    {
        LPayment.TestPaid = false;
        GMGSDK.GMGSDK.TestWatched = false;
        EngineHost.PlayerPrefsPath = prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        EngineHost.Reset();
        // The game's pause count is static: a fresh start has none.
        while (TimeScale.GetCurIsPause()) TimeScale.SetPause(false);
        return Printed(() => { Program.Boot(); settings?.Invoke(); Console.Write(Program.Menu()); });
    }

    // Typed commands, as the start reads them; returns what they print.
    public static string Do(params string[] commands)
    {
        return Printed(() => { foreach (string command in commands) Console.Write(Program.Run(command)); });
    }

    // The engine runs every script on its one main thread (the step logger holds a lock across a yield): so do the tests.
    static readonly BlockingCollection<Action> mainThread = MainThread();

    static BlockingCollection<Action> MainThread()
    {
        BlockingCollection<Action> work = new BlockingCollection<Action>();
        new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); }) { IsBackground = true }.Start();
        return work;
    }

    // What the program prints (its own lines and the game's log, errors included) while the action runs on the main thread.
    static string Printed(Action action)
    {
        (TextWriter console, TextWriter errors) = (Console.Out, Console.Error);
        StringWriter printed = new StringWriter();
        ExceptionDispatchInfo failure = null;
        Console.SetOut(printed);
        Console.SetError(printed);
        using (ManualResetEventSlim done = new ManualResetEventSlim())
        {
            mainThread.Add(() => { try { action(); } catch (Exception e) { failure = ExceptionDispatchInfo.Capture(e); } finally { done.Set(); } });
            done.Wait();
        }
        Console.SetOut(console);
        Console.SetError(errors);
        failure?.Throw();
        return printed.ToString();
    }

    public static int Count(ItemEnum item)
    {
        return LItemManager.Instance.GetItem((int)item).Count;
    }
}
