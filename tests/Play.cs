using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in is one engine for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the example host's build list through its own input commands, and reads what it printed.</summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected void Game(int players)
    {
        System.Console.SetOut(output);
        Host.Start(players);
        Host.Command("click Game");
    }

    protected static void Run(string command) => Host.Command(command);

    protected static GameManager Manager => GameObject.Find("GameManager").GetComponent<GameManager>();

    protected static LivesUI Lives => GameObject.Find("UI Canvas").GetComponent<LivesUI>();

    /// <summary>The newest entity of that player.</summary>
    protected static GameEntity Entity(int index) => Manager.gameEntities.Last(e => e.myIndex == index);

    protected static bool InScene(GameObject o) => SceneManager.objects.Contains(o);

    protected static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f) =>
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
}
