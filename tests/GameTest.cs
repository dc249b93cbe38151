// Test helpers: each test starts a fresh game world through the example's own scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    [ModuleInitializer]
    internal static void GiveTheRunItsOwnDataPath()
    {
        string path = Path.Combine(Path.GetTempPath(), "snake-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(path);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", path);
    }

    protected readonly List<string> Logs = new List<string>();

    protected GameTest()
    {
        EngineHost.Reset();
        File.Delete(GLOBALS.PATH_SAVE_DATA);
        Application.logMessageReceived += Record;
    }

    void Record(string condition, string stackTrace, LogType type)
    {
        Logs.Add(type == LogType.Exception ? "Exception: " + condition + stackTrace : condition);
    }

    /// <summary>Boots the game into scene (the boot scene routes there), after writing a save shaped by prepare.</summary>
    protected void Start(string scene, Action<SaveData> prepare = null)
    {
        if (prepare != null)
        {
            SaveData data = new SaveData();
            prepare(data);
            WriteSave(data);
        }
        Scenes.RegisterAll(scene);
        EngineHost.LoadFirstScene("Boot");
        EngineHost.Step();
        EngineHost.Step();
    }

    protected static void WriteSave(SaveData data)
    {
        using (FileStream stream = File.Create(GLOBALS.PATH_SAVE_DATA))
        {
            new BinaryFormatter().Serialize(stream, data);
        }
    }

    protected static void Run(float seconds) { EngineHost.Run(seconds); }

    protected static void Tap()
    {
        EngineHost.PressMouseButton(0);
        EngineHost.Step();
    }

    protected static void Click(string button) { Assert.True(Program.Click(button), "could not click " + button); }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static SaveData Save { get { return SaveManager.instance.saveData; } }

    protected static PlayerController Snake { get { return PlayerController.instance; } }

    /// <summary>Taps once the snake, circling, is where the condition says.</summary>
    protected static void LeapWhen(Func<Vector3, bool> where)
    {
        RunUntil(() => where(Snake.transform.position));
        Tap();
    }

    /// <summary>On the top edge of the start polygon, centred: a leap goes straight up.</summary>
    protected static bool TopMiddle(Vector3 p) { return p.y > -3.01f && p.y < -2.99f && p.x > -0.3f && p.x < 0f; }

    /// <summary>Runs frames until the condition holds, failing after the given seconds.</summary>
    protected static void RunUntil(Func<bool> condition, float seconds = 5f)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            if (condition())
            {
                return;
            }
            EngineHost.Step();
        }
        Assert.True(condition(), "condition not reached in " + seconds + " s");
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= Record;
        Assert.DoesNotContain(Logs, l => l.StartsWith("Exception: "));
        EngineHost.Reset();
    }
}
