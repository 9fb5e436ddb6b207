using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the program does, on a new save folder, with the statics a new process would have,
// and plays it through the host's typed commands.
public abstract class Play : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for every test, so each test has its own save folder, which
    /// Dispose deletes.
    /// </summary>
    protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "monsterland-" + Guid.NewGuid().ToString("N"));
    protected Host host;

    protected Play()
    {
        Start();
    }

    // A new start of the program over the same save folder, once the game has raised no error.
    protected void Start()
    {
        // The first start has no host yet, so the error check only applies to restarts.
        if (host != null)
        {
            Assert.Empty(Engine.Errors);
        }
        // Tests share one process, so these statics are set back here to what a new process would
        // hold.
        SelectMapController.arrSelectHeroes = new int[14];
        SelectMapController.isHard = false;
        SelectMapController.levelSelected = 0;
        GamePlayManager.isSound = true;
        host = new Host(saveFolder);
    }

    protected string Do(params string[] lines)
    {
        string screen = null;
        foreach (string line in lines)
        {
            screen = host.Do(line);
        }
        // Errors are checked once, after all the lines, so an error from any step fails here.
        Assert.Empty(Engine.Errors);
        return screen;
    }

    protected string OpenMap()
    {
        // Loading turns into the menu after a second (see BootTests), and a tap on the menu opens
        // the level map.
        return Do("wait 1", "tap");
    }

    // From the level map: a stage, its heroes, Play.
    protected string PlayLevel(int level, params int[] heroes)
    {
        // Only unlocked stages can be tapped, so levelUnlock is raised when needed and never
        // lowered.
        if (SelectMapController.levelUnlock < level)
        {
            SelectMapController.levelUnlock = level;
        }
        // The short wait gives the map a frame to show a stage that was just unlocked.
        Do("wait 0.1", "tap Stage" + level, "tap Next");
        foreach (int hero in heroes)
        {
            Do("tap Hero" + hero);
        }
        return Do("tap Play");
    }

    protected static GamePlayManager Game
    {
        get { return GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>(); }
    }

    // Runs frames until done, for at most that many.
    protected static void StepUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Engine.Step(Engine.FrameStep);
        }
    }

    // Runs the battle until a monster walks, and returns it.
    protected Enemy FirstMonster()
    {
        // If no monster comes within 300 frames, the indexing below throws.
        StepUntil(() => GamePlayManager.arrEnemies.Count > 0, 300);
        // One more frame after the spawn so the monster has begun to walk.
        Engine.Step(Engine.FrameStep);
        return GamePlayManager.arrEnemies[0].GetComponent<Enemy>();
    }

    public void Dispose()
    {
        if (Directory.Exists(saveFolder))
        {
            Directory.Delete(saveFolder, true);
        }
        Assert.Empty(Engine.Errors);
    }
}
