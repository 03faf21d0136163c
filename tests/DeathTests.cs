/*
 * Plays whole Game scenes through the Play base class's helpers and checks deaths by what they
 * print (effect, sound and text lines) and by the objects left in the scene, then the respawn, the
 * win that returns to the Menu, and the restart button. Each test builds a game and runs one
 * frame, in which every behaviour gets Start, before it drives frames with held inputs.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DeathTests : Play
{
    /// <summary>Puts the player into the floor, which it touches in the next physics step.</summary>
    static void Drop(int index) => Entity(index).transform.position = GameObject.Find("Floor").transform.position;

    /// <summary>
    /// Only objects still in SceneManager.objects count, so anything removed by an end-of-frame
    /// Destroy is already gone from the count once Run returns.
    /// </summary>
    static int Count(string name) => SceneManager.objects.Count(o => o.name == name);

    /// <summary>Runs a player's FixedUpdate once more each frame, as Unity does when a frame takes two fixed steps.</summary>
    class SecondFixedStep : MonoBehaviour
    {
        /// <summary>
        /// Set just after AddComponent; this is in time because FixedUpdate is only sent once Start
        /// has run, at the next frame.
        /// </summary>
        internal GameEntity entity;

        void FixedUpdate() => typeof(GameEntity).GetMethod("FixedUpdate", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(entity, null);
    }

    [Fact]
    public void APlayerDiesOnceOnTouchingTheBlockOrAnotherPlayer()
    {
        Game(2);
        Run("1");
        GameEntity player = Entity(0);
        // The 100-frame bound ends the loop even if the hook never brings player 0 to a death.
        for (int frame = 0; frame < 100 && Lives.lives[0] == 3; frame++)
        {
            Run("1 P0Fire1");
        }
        string died = output.ToString();
        Assert.Contains("[effect] play BloodEffect(Clone) at " + player.transform.position, died);
        Assert.Contains("[sound] play Death_02", died);
        // The label object is named "P1 Lives" and Text prints "[text] name: value", so the value
        // here is "P1 Lives: 2".
        Assert.Contains("[text] P1 Lives: P1 Lives: 2", died);

        Entity(1).transform.position = player.transform.position;
        Run("10 P0Fire1");
        // Ten frames with player 1 on player 0 took no further life from either.
        Assert.Equal(new[] { 2, 2 }, Lives.lives.Take(2));
    }

    [Fact]
    public void APlayerWithLivesLeftComesBackAfter3Seconds()
    {
        Game(3);
        Run("1");
        GameEntity dead = Entity(1);
        Lives.lives[2] = 1;
        Drop(1);
        Drop(2);
        // At 0.02 s a frame, 3 s is 150 frames, so after 149 the dead entity is still player 1's.
        Run("149");
        Assert.Same(dead, Entity(1));
        new GameObject().AddComponent<SecondFixedStep>().entity = dead;
        Run("5");

        GameEntity back = Entity(1);
        Assert.NotSame(dead, back);
        Near(new Vector3(-5, 0, 5), back.transform.position);
        Assert.Equal(1, back.GetComponent<PlayerController>().myIndex);
        Camera camera = back.cameraGameObject.GetComponent<Camera>();
        Assert.Equal(new Rect(0, 0, 0.5f, 0.5f), camera.rect);
        Assert.Same(camera, back.GetComponent<Crosshair>().myCamera);
        Assert.False(InScene(dead.gameObject) || InScene(dead.cameraGameObject));
        // Exactly two entity clones (player 0 and the new player 1) and two blood effects show
        // that the extra FixedUpdate calls made no second respawn, and player 2, with no lives
        // left, was not brought back.
        Assert.Equal(2, Count("GameEntityPrefab(Clone)"));
        Assert.Equal(2, Count("BloodEffect(Clone)"));
        Assert.Equal(4, SceneManager.objects.Count(o => o.GetComponent<LineRenderer>() != null));
        Assert.DoesNotContain(Manager.gameEntities.Skip(3), e => e.myIndex == 2);
    }

    [Fact]
    public void TheLastPlayerWithLivesWinsAndTheMenuLoads90FramesLater()
    {
        Game(2);
        Run("1");
        for (int death = 0; death < 3; death++)
        {
            // Each drop follows 152 frames, more than the 150 a respawn takes.
            Run("152");
            Drop(0);
            Run("1");
        }
        string won = output.ToString();
        Assert.Contains("[text] Win: Player 2 Wins, B to restart.", won);
        Assert.Contains("[sound] stop Death by Teddy Bear", won);
        Assert.Contains("[sound] play End_Game_Stinger01", won);
        // Counting the win frame, 1 + 88 frames still leave the Game loaded; the Menu loads at the
        // end of the 90th.
        Run("88");
        Assert.Equal(1, Application.loadedLevel);
        Run("1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.EndsWith("[scene] Menu", output.ToString().Trim());
    }

    [Fact]
    public void DruButtonRestartsTheScene()
    {
        Game(2);
        Run("1");
        GameManager manager = Manager;
        Run("1 DruButton");
        Assert.Equal(1, Application.loadedLevel);
        // A new GameManager shows the Game scene was rebuilt at the end of that single frame.
        Assert.NotSame(manager, Manager);
        Assert.EndsWith("[scene] Game", output.ToString().Trim());
    }
}
