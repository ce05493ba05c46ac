// The host: does Unity's part for the game in src/ on the stand-in engine (stubs/UnityEngine).
// It registers the scene builders, loads the first scene, runs frames and reads commands:
//   wait SECONDS | press Type.Method [args] | show | quit
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public const string FirstScene = "SceneStart";

    public static int Main(string[] args)
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_DATA_DIR")))
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spaceshooter-data"));
        }
        RegisterScenes();
        SceneManager.LoadScene(FirstScene);
        Engine.Run(1f);
        var commands = args.Length > 0 ? string.Join(" ", args).Split(';') : ReadLines(Console.In);
        foreach (var line in commands)
        {
            if (!Execute(line.Trim()))
            {
                break;
            }
        }
        Engine.SendApplicationQuit();
        return 0;
    }

    static System.Collections.Generic.IEnumerable<string> ReadLines(TextReader reader)
    {
        string line;
        while ((line = reader.ReadLine()) != null)
        {
            yield return line;
        }
    }

    /// Scene name -> the game's root components that live in that scene.
    public static void RegisterScenes()
    {
        Engine.RegisterScene(FirstScene, () => Spawn(typeof(StartingScene)));
        Engine.RegisterScene("SceneHome", () => Spawn(typeof(UINavigatorController)));
        Engine.RegisterScene("LevelMap", () => Spawn(typeof(UINavigatorController)));
        foreach (var play in new[] { "SceneIngame", "SceneHardMode", "SceneTestShip" })
        {
            Engine.RegisterScene(play, () => Spawn(typeof(GameController), typeof(UINaviInGame)));
        }
        Engine.RegisterScene("SceneEndless", () => Spawn(typeof(EndlessController), typeof(UINaviInGame)));
    }

    static void Spawn(params Type[] types)
    {
        foreach (var type in types)
        {
            new GameObject(type.Name).AddComponent(type);
        }
    }

    public static bool Execute(string line)
    {
        var parts = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            return true;
        }
        try
        {
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "wait":
                    Engine.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                case "press":
                    Press(parts[1], parts.Skip(2).ToArray());
                    Engine.Step();
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e));
        }
        return true;
    }

    static void Press(string target, string[] args)
    {
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot), methodName = target.Substring(dot + 1);
        var component = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
            .FirstOrDefault(c => c.GetType().Name == typeName && c.gameObject.activeInHierarchy);
        if (component == null)
        {
            Console.WriteLine("no live " + typeName);
            return;
        }
        var method = component.GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
        var values = method.GetParameters().Select((p, i) => p.ParameterType.IsEnum
            ? Enum.Parse(p.ParameterType, args[i])
            : Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, values);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        foreach (var go in UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>()
            .Select(t => t.gameObject).Where(g => g.activeInHierarchy && g.transform.parent == null))
        {
            Console.WriteLine("object: " + go.name);
        }
        foreach (var text in UnityEngine.Object.FindObjectsOfType(typeof(Text)).Cast<Text>()
            .Where(t => t.gameObject.activeInHierarchy && !string.IsNullOrEmpty(t.text)))
        {
            Console.WriteLine("text: " + text.name + " = " + text.text);
        }
    }
}
