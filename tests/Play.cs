using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's own scenes and runs its input lines, as the program joins the game's code,
/// with a PlayerPrefs file of the test's own; Run returns what the game printed meanwhile.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter _printed = new StringWriter();
    readonly TextWriter _console = Console.Out;

    protected Play()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        CONST.helpHideTime = 1;
        Console.SetOut(_printed);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        File.Delete(PlayerPrefs.path);
    }

    protected static void Start(string scene, string language = "en_US.UTF-8")
    {
        System.Environment.SetEnvironmentVariable("LANG", language);
        Program.Start(scene);
    }

    protected string Run(params string[] lines)
    {
        _printed.GetStringBuilder().Clear();
        foreach (string line in lines)
            Program.Run(line);
        return _printed.ToString();
    }

    protected static GameObject Get(string name)
    {
        return Engine.objects.Find(go => go.name == name);
    }

    protected static T Get<T>() where T : UnityEngine.Object
    {
        return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
    }
}
