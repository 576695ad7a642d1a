// Starts the game through the start's scenes and console, each test with a fresh save folder.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using ELNOVO.Global;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string folder = Path.Combine(Path.GetTempPath(), "spinner-test-" + Guid.NewGuid().ToString("N"));
    StringWriter log = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("SPINNER_DATA_PATH", folder);
        Environment.SetEnvironmentVariable("SPINNER_NO_VUNGLE", null);
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        Console.SetOut(log);
    }

    protected string SaveFile { get { return Path.Combine(folder, "ES2.txt"); } }

    /// <summary>A save in a chosen state: an existing game with these "key=value" lines.</summary>
    protected void Save(params string[] lines)
    {
        Directory.CreateDirectory(folder);
        File.WriteAllLines(SaveFile, new[] { "GAMESAVEDATA=True", "biCoin=0", "biTimeCoin=0", "sNowdate=" + DateTime.Now.ToString("yyyy/MM/dd") }.Concat(lines));
    }

    /// <summary>Starts the program afresh, as a new process would, with the save folder as it is.</summary>
    protected void Start()
    {
        foreach (var f in typeof(GLOBAL).GetFields(BindingFlags.Public | BindingFlags.Static))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        typeof(GLOBAL).TypeInitializer.Invoke(null, null);
        log.GetStringBuilder().Clear();
        Player.Start();
        Assert.Empty(Engine.Errors);
    }

    protected void Do(params string[] commands)
    {
        foreach (var command in commands) Player.Do(command);
        Assert.Empty(Engine.Errors);
    }

    protected string Log { get { return log.ToString(); } }

    /// <summary>The text on screen by its name, or by "Parent/Name".</summary>
    protected string Text(string name)
    {
        return Engine.Components(typeof(UnityEngine.UI.Text)).Cast<UnityEngine.UI.Text>()
            .First(t => t.name == name || t.transform.parent.gameObject.name + "/" + t.name == name).text;
    }

    protected string Saved(string key)
    {
        return File.ReadAllLines(SaveFile).First(l => l.StartsWith(key + "=")).Substring(key.Length + 1);
    }

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
    }
}
