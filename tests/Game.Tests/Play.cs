using System;
using System.Collections;
using System.Reflection;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the example's scenes and commands, in a save folder of its own.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
    readonly StringWriter output = new StringWriter();
    public Host Host { get; private set; }

    public Play()
    {
        Directory.CreateDirectory(SaveFolder);
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveFolder);
        Scenes.Register();
    }

    /// <summary>A start of the program: the engine begins empty, as a new process would.</summary>
    public Play Start()
    {
        Engine.Reset();
        // The game's static lists, flags and counters start over, as in a new process.
        foreach (Type type in typeof(Master).Assembly.GetTypes())
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsInitOnly || field.IsLiteral) continue;
                object value = field.GetValue(null);
                if (value is IList list) list.Clear();
                else if (value is IDictionary dictionary) dictionary.Clear();
                else if (value is bool || value is byte || value is Enum) field.SetValue(null, Activator.CreateInstance(field.FieldType));
            }
        SceneControl.playerEncounter = new Encounter();
        Console.SetOut(output);
        Host = new Host(output);
        Host.Start();
        return this;
    }

    public string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Execute(command);
        return output.ToString().Substring(from);
    }

    public string Output => output.ToString();

    public static GameObject Find(string name) => GameObject.Find(name);

    public void Dispose()
    {
        Engine.Reset();
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        try { Directory.Delete(SaveFolder, true); } catch (IOException) { }
    }
}
