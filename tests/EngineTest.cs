using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is static: tests run one at a time, each from a cleared scene and PlayerPrefs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Engine.QuitRequested = false;
        Engine.Clear();
        Input.SetMouseButton(0, false);
        Input.SetKey(KeyCode.Escape, false);
        Engine.Step(0.1f);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        Application.platform = RuntimePlatform.WindowsEditor;
        Scenes.Register();
        Console.SetOut(output);
    }

    /// <summary>Loads a scene of the example and runs its first frame.</summary>
    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Frames(1);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Step(0.1f);
    }

    /// <summary>Builds objects as a scene load does, so their Awake and OnEnable come once they are set up.</summary>
    protected static void Build(Action build) { Engine.Load(build); }

    protected static GameObject Find(string name) { return Program.Find(name); }
    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    protected static void Click(string name)
    {
        Program.Point(Find(name));
        Program.Press(true);
        Program.Press(false);
    }

    protected static void Press(string name)
    {
        Program.Point(Find(name));
        Program.Press(true);
    }

    protected static bool Active(string name) { return Find(name).activeInHierarchy; }
}
