/*
 * Plays whole matches through the Play base class: each test starts the host with a player count,
 * clicks the Game scene, feeds command strings through Run, then checks entities, cameras,
 * crosshair drawing, HUD text and printed output. Entity(i) picks the newest entity with index i.
 * The menu test redirects console output itself because it starts the host without Game.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MatchTests : Play
{
    [Fact]
    public void FourPlayersSpawnWithTheirCamerasCrosshairsAndTheMusic()
    {
        Game(4);
        // Normalized Unity rects with the origin at bottom-left, so players 0 to 3 get top-left,
        // bottom-left, bottom-right and top-right quarters.
        Rect[] viewports = { new Rect(0, 0.5f, 0.5f, 0.5f), new Rect(0, 0, 0.5f, 0.5f), new Rect(0.5f, 0, 0.5f, 0.5f), new Rect(0.5f, 0.5f, 0.5f, 0.5f) };
        Assert.Equal(4, Manager.gameEntities.Count);
        for (int i = 0; i < 4; i++)
        {
            GameEntity entity = Entity(i);
            // Spawns step diagonally, e.g. player 2 at (-10, 0, 10).
            Near(new Vector3(-5 * i, 0, 5 * i), entity.transform.position);
            Camera camera = entity.cameraGameObject.GetComponent<Camera>();
            Assert.Equal(viewports[i], camera.rect);
            Assert.Same(entity, entity.cameraGameObject.GetComponent<ThirdPersonFollowCamera>().myGameEntity);
            Assert.Same(camera, entity.GetComponent<Crosshair>().myCamera);
            Assert.Equal(i, entity.GetComponent<PlayerController>().myIndex);
        }
        Assert.Contains("[sound] play Death by Teddy Bear (loop)", output.ToString());
    }

    [Fact]
    public void EachCrosshairIsDrawnCentredInItsViewport()
    {
        Game(4);
        Run("1");
        Assert.Equal(4, Screen.drawn.Count);
        for (int i = 0; i < 4; i++)
        {
            Rect viewport = Entity(i).cameraGameObject.GetComponent<Camera>().pixelRect;
            // The drawn point sits 3 pixels before the viewport centre; y is flipped because
            // pixelRect counts from the bottom.
            Assert.Equal(viewport.x + viewport.width / 2, Screen.drawn[i].x + 3);
            Assert.Equal(Screen.height - viewport.y - viewport.height / 2, Screen.drawn[i].y + 3);
        }
        // Player 2's centre is 1200, three-quarters across the screen, less 3.
        Assert.Equal(1197, Screen.drawn[2].x);
    }

    [Fact]
    public void SteeringTurnsTheFacingAndTheFollowCameraAimsAlongIt()
    {
        Game(2);
        Run("1");
        GameEntity player = Entity(0);
        Transform camera = player.cameraGameObject.transform;
        Near(player.transform.position + new Vector3(30, 20, -40.5f), camera.position);
        // The aim point lies 60 units ahead of the camera along +z: -40.5 + 60 = 19.5.
        Near(player.transform.position + new Vector3(30, 20, 19.5f), player.aimPosition_);

        Run("1 P0Right");
        // One steering command yaws the facing by 3.6 degrees while keeping it level.
        Assert.Equal(3.6, System.Math.Acos(player.GetFacing().z) * 180 / System.Math.PI, 3);
        Assert.Equal(0, player.GetFacing().y, 4);
        Near(player.GetFacing(), player.aimDirection_);

        Run("1 P0Up");
        Vector3 facing = player.GetFacing(), back = camera.position - player.transform.position;
        Assert.Equal(3.6, System.Math.Asin(facing.y) * 180 / System.Math.PI, 3);
        Near(facing, player.aimDirection_);
        // The camera stays 40.5 units behind the player along the new facing.
        Assert.Equal(-40.5, back.x * facing.x + back.y * facing.y + back.z * facing.z, 3);
        Near(camera.position + 60 * facing, player.aimPosition_);
    }

    [Fact]
    public void TheHudShowsTheLivesOfThePlayersAndDropsTheHint()
    {
        Game(2);
        Run("1");
        Assert.Equal("P1 Lives: 3", Text("P1 Lives"));
        Assert.Equal("P2 Lives: 3", Text("P2 Lives"));
        Assert.Equal("", Text("P3 Lives"));
        Assert.Equal("", Text("P4 Lives"));
        Assert.Equal("LB + RB to use hooks!", Text("Win"));
        Near(new Vector3(0, -20, 0), Physics.gravity);
        // The hint survives command 140 and is cleared by the following 20.
        Run("140");
        Assert.Equal("LB + RB to use hooks!", Text("Win"));
        Run("20");
        Assert.Equal("", Text("Win"));
    }

    [Fact]
    public void TheMenuLoadsOnlyScenesOfTheBuildList()
    {
        System.Console.SetOut(output);
        Host.Start(2);
        GameObject menu = GameObject.Find("Menu");
        // A scene outside the build list only prints an error; level 0 and the menu stay.
        Run("click Nowhere");
        Assert.Contains("Scene 'Nowhere' is not in the build settings", output.ToString());
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(InScene(menu));

        Run("click Game");
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(InScene(menu));
        Assert.NotNull(GameObject.Find("GameManager"));
        Assert.EndsWith("[scene] Game", output.ToString().Trim());
    }
}
