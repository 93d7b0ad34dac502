using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts each test from a fresh install: no saved settings, sound on, time running, the program's scenes registered;
/// what the game prints is kept in Output.
/// </summary>
public abstract class SceneTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        AudioListener.pause = false;
        Time.timeScale = 1f;
        SelectGameLevel.curSceneName = "none";
        Scenes.Register();
        Console.SetOut(Output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame(Program.Step);
    }

    protected static void Wait(float seconds)
    {
        for (float time = 0f; time < seconds; time += Program.Step)
            Host.Frame(Program.Step);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string Text(string name) => Find(name).GetComponent<Text>().text;

    // A tap on an active button, followed by one frame, as the program does.
    protected static void Click(string name)
    {
        Find(name).GetComponent<Button>().onClick.Invoke();
        Host.Frame(Program.Step);
    }
}
