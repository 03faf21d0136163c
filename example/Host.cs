// The example host: the build list ["Menu", "Game"] with what the Unity editor's scenes would hold,
// and the input commands that drive it.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>Sets up the build list for a game of that many players and loads scene 0, the Menu.</summary>
    public static void Start(int players)
    {
        SceneManager.buildList.Clear();
        SceneManager.buildList.Add(new KeyValuePair<string, System.Action>("Menu", () => new GameObject { name = "Menu" }.AddComponent<MainMenu>()));
        SceneManager.buildList.Add(new KeyValuePair<string, System.Action>("Game", () => BuildGame(players)));
        SceneManager.LoadScene(0);
    }

    static void BuildGame(int players)
    {
        GameObject spawn = new GameObject { name = "SpawnLocation" };
        GameManager manager = new GameObject { name = "GameManager" }.AddComponent<GameManager>();
        manager.spawnLocationObject = spawn;
        manager.gameEntitiesToSpawn = players;

        LivesUI lives = new GameObject { name = "UI Canvas" }.AddComponent<LivesUI>();
        lives.livesText1 = Label("P1 Lives");
        lives.livesText2 = Label("P2 Lives");
        lives.livesText3 = Label("P3 Lives");
        lives.livesText4 = Label("P4 Lives");
        lives.winText = Label("Win");

        new GameObject { name = "Gravity" }.AddComponent<Gravity>();

        // Every player's aim ray starts at its spawn point + (30, 20, 19.5) and runs along +z.
        GameObject block = new GameObject { name = "Block" };
        block.transform.position = new Vector3(22.5f, 20, 80);
        block.AddComponent<CollisionEntity>();
        block.AddComponent<BoxCollider>().size = new Vector3(30, 10, 20);

        GameObject floor = new GameObject { name = "Floor" };
        floor.transform.position = new Vector3(0, -100, 0);
        floor.AddComponent<BoxCollider>().size = new Vector3(2000, 10, 2000);
    }

    static Text Label(string name) => new GameObject { name = name }.AddComponent<Text>();

    /// <summary>`n [Name[=value] ...]` runs n frames with those buttons held and axes set; `click scene` presses the Menu's button.</summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            GameObject.Find("Menu")?.GetComponent<MainMenu>().ChangeToScene(words[1]);
            Input.Hold(new Dictionary<string, float>());
            SceneManager.Frame();
        }
        else if (words.Length > 0 && int.TryParse(words[0], out int frames))
        {
            Dictionary<string, float> held = new Dictionary<string, float>();
            for (int i = 1; i < words.Length; i++)
            {
                string[] pair = words[i].Split('=');
                held[pair[0]] = pair.Length > 1 ? float.Parse(pair[1], CultureInfo.InvariantCulture) : 1;
            }
            Input.Hold(held);
            for (int i = 0; i < frames; i++)
            {
                SceneManager.Frame();
            }
        }
        else if (words.Length > 0)
        {
            System.Console.WriteLine("unknown command: " + line);
        }
    }
}
