using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh at scene 0, as example/ joins it, with its own PlayerPrefs
/// file, and fails when a script logs an exception.
/// </summary>
public abstract class Play : IDisposable
{
    static readonly (FieldInfo, object)[] initialSave =
        typeof(Save).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (f, f.GetValue(null))).ToArray();
    protected readonly string prefs = Path.GetTempFileName();
    readonly TextWriter errors = new StringWriter();
    readonly TextWriter console = Console.Error;

    protected Play()
    {
        Console.SetError(errors);
        Boot("");
    }

    public void Dispose()
    {
        Console.SetError(console);
        File.Delete(prefs);
        Assert.DoesNotContain("Exception", Errors);
    }

    protected string Errors => errors.ToString();

    /// <summary>Starts again with the statics as a new process has them and these saved PlayerPrefs lines.</summary>
    protected void Boot(params string[] saved)
    {
        File.WriteAllLines(prefs, saved.Where(l => l != ""));
        foreach (var (field, value) in initialSave)
            field.SetValue(null, value is Array array ? array.Clone() : value);
        ScoreStatic.score = new ScoreStatic();
        AdmobScript.adStarted = false;
        Host.Boot(prefs);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Assert.Equal("", Host.Do(command));
    }

    /// <summary>From the main menu through Play and the select screen into a level.</summary>
    protected static void ToLevel(int level) => Do("frames 1", "click Play", "frames 1", "click Level" + level, "frames 2");

    /// <summary>Launches from the meter and waits out the kick, the rest and the countdown.</summary>
    protected static void EndRun() => Do("press Scrollbar", "frames 600");

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static Interface Ui => Get<Interface>("Canvas");
    protected static int Count(string name) => UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

    protected static string Output(string command)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Do(command); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    protected string Saved(string key) =>
        File.ReadAllLines(prefs).Select(l => l.Split('=')).Where(p => p[0] == key).Select(p => p[1]).SingleOrDefault();
}
