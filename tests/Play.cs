using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the program does, on a new save folder, with the statics a new process would have.
public abstract class Play : IDisposable
{
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "monsterland-" + Guid.NewGuid().ToString("N"));
    protected Host host;

    protected Play()
    {
        Start();
    }

    // A new start of the program over the same save folder.
    protected void Start()
    {
        SaveLocalGame.NewPlayer();
        SelectMapController.arrSelectHeroes = new int[14];
        SelectMapController.isHard = false;
        SelectMapController.levelSelected = 0;
        host = new Host(saveFolder);
    }

    protected string Do(params string[] lines)
    {
        string screen = null;
        foreach (string line in lines)
        {
            screen = host.Do(line);
        }
        Assert.Empty(Engine.Errors);
        return screen;
    }

    public void Dispose()
    {
        if (Directory.Exists(saveFolder))
        {
            Directory.Delete(saveFolder, true);
        }
    }
}
