using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the game: the engine stand-in's state and the game's shared
/// state as at start-up, nothing in the scene, and saved data in a file of the test's own.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly GameHost host;
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "skate-test-" + Guid.NewGuid() + ".txt");

    protected GameTest()
    {
        foreach (UnityEngine.Object found in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            UnityEngine.Object.Destroy(found);
        }
        Restart();
        Tile.grindDepth = Tile.normalGrindDepth;
        Time.Reset();
        Input.ClearFrame();
        Input.mousePosition = Vector3.zero;
        Application.isEditor = true;
        Application.requestedLevel = -1;
        host = new GameHost(output);
    }

    /// <summary>
    /// A new process: the shared state as at start-up, the saved data read back from its file.
    /// </summary>
    protected void Restart()
    {
        PlayerPrefs.path = prefsFile;
        for (int i = 0; i < settingsFields.Length; i++)
        {
            settingsFields[i].SetValue(null, Copy(startValues[i]));
        }
    }

    static readonly FieldInfo[] settingsFields = typeof(GlobalSettings).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
    static readonly object[] startValues = Array.ConvertAll(settingsFields, field => Copy(field.GetValue(null)));

    static object Copy(object value)
    {
        Array array = value as Array;
        return array != null ? array.Clone() : value;
    }

    /// <summary>
    /// Runs host commands, one a line, without ending the run.
    /// </summary>
    protected void Do(string commands)
    {
        foreach (string line in commands.Split('\n'))
        {
            host.Execute(line);
        }
    }

    protected string Text(string objectName)
    {
        return host.Find(objectName).GetComponent<TextMesh>().text;
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }
}
