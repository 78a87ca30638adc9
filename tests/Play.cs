using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the program for each test: statics as a new process has them, PlayerPrefs
/// empty, the boot scene built; commands go through the host as a player types them.
/// </summary>
public abstract class Play : IDisposable
{
    StringWriter output = new StringWriter();
    int read;

    protected Play()
    {
        foreach (Assembly a in new[] { typeof(Controller).Assembly, typeof(Engine).Assembly })
            foreach (Type t in a.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsLiteral && !f.IsInitOnly))
                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (t.TypeInitializer != null)
                {
                    // Reflection does not run a type initializer again; a call to it does.
                    DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
                    init.GetILGenerator().Emit(OpCodes.Call, t.TypeInitializer);
                    init.GetILGenerator().Emit(OpCodes.Ret);
                    init.Invoke(null, null);
                }
            }
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
        Scenes.Register();
        Engine.LoadScene("Loader");
    }

    /// <summary>Runs the commands, one a line, and gives what was written since the last call.</summary>
    protected string Do(string commands)
    {
        foreach (string line in commands.Split('\n'))
            Program.Command(line);
        string all = output.ToString();
        string said = all.Substring(read);
        read = all.Length;
        return said;
    }

    protected static GameObject Find(string name) => Helpers.Find(name);

    /// <summary>Lays a prefab in the player's lane, that far ahead, as a section would hold it.</summary>
    protected static GameObject Lay(string path, float ahead)
    {
        Vector3 at = StaticParams.player.transform.position + new Vector3(0, 0.5f, ahead);
        return (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path), at, Quaternion.identity);
    }
    protected static bool Shown(string name) => Find(name).activeInHierarchy;

    public void Dispose() => Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
}
