using System.IO;
using Host;
using UnityEngine;

/// <summary>Starts the game or a level the way the host does, and types host commands.</summary>
static class Play
{
    public static StringWriter Output;

    public static void Start(Translator.Territory territory = Translator.Territory.UsLatinAmerican, string android = null)
    {
        Fresh(territory);
        Program.Start(android);
    }

    /// <summary>Builds one level as the game's load of it would.</summary>
    public static void Level(string level, Translator.Territory territory = Translator.Territory.UsLatinAmerican)
    {
        Fresh(territory);
        Levels.Register();
        Engine.BuildLevel(level, false);
    }

    public static void Fresh(Translator.Territory territory)
    {
        Engine.Reset();
        Output = new StringWriter();
        Engine.output = Output;
        Translator.currentTerritory = territory;
        UnityEngine.Random.seed = 7;
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    public static T Get<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static bool Printed(string text) { return Output.ToString().Contains(text); }

    public static Vector3 Position(string name) { return GameObject.Find(name).transform.position; }

    /// <summary>Presses at one point, drags what the level's touch controls then hold to another,
    /// lets go, and returns that item.</summary>
    public static TouchItem Drag(Vector3 from, Vector3 to)
    {
        Do(Pointer.At("press", from));
        TouchItem held = Engine.Objects.Find(x => x.GetComponent<TouchControls>() != null).GetComponent<TouchControls>().currentItem;
        Do(Pointer.At("move", to), "wait 0.04", "release");
        return held;
    }
}

static class Pointer
{
    public static string At(string verb, Vector3 p)
    {
        return System.FormattableString.Invariant($"{verb} {p.x} {p.y}");
    }
}
