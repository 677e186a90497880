using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is one static world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and ends with no script exception.</summary>
public abstract class World : IDisposable
{
    protected readonly SceneBuilder Scene = new SceneBuilder();

    protected World()
    {
        Host.Reset();
    }

    public void Dispose()
    {
        Assert.Empty(Host.Errors);
    }

    /// <summary>Activates what Scene made and runs one frame, so that Start has run.</summary>
    protected void Begin()
    {
        Scene.Activate();
        Host.Frame();
    }

    /// <summary>An object with a box collider, and a Rigidbody when body is set.</summary>
    protected GameObject Box(string name, string tag, float x, float y, bool trigger = false, bool body = false, float width = 1)
    {
        GameObject go = Scene.Make(name, tag, x, y);
        SceneBuilder.Box(go, width, 1, trigger);
        if (body)
        {
            go.AddComponent<Rigidbody>().useGravity = false;
        }
        return go;
    }

    /// <summary>What the scripts write with Debug.Log while action runs.</summary>
    protected static string Logged(Action action)
    {
        TextWriter previous = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(previous);
        }
        return log.ToString();
    }
}
