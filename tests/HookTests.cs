/*
 * Holds P0Fire1 and checks, frame by frame against numbers worked out by hand, how player 0 and
 * Block move while the hook holds, after a miss, and where the chain's line lies. Positions are
 * compared after each single-frame Run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class HookTests : Play
{
    // What gravity at 20 units/s² adds to a fall over each 0.02 s step.
    static readonly Vector3 fall = new Vector3(0, -0.008f, 0);

    [Fact]
    public void AHookPullsThePlayerAndTheBlockTogetherWhileHeld()
    {
        Game(2);
        Run("1");
        Transform player = Entity(0).transform, block = GameObject.Find("Block").transform;
        // attach is where the +z aim ray meets the block's near face, at z = 80 − 20/2 = 70.
        Vector3 attach = new Vector3(30, 20, 70), along = attach - player.position;
        along.Normalize();
        Run("1 P0Fire1");
        Vector3 p0 = player.position, b0 = block.position;
        Run("1 P0Fire1");
        // 3.33333 is 166.6667 units/s over one 0.02 s step; the block moves a fifth of that,
        // 0.66667, the other way.
        Near(p0 + 3.33333f * along + 2 * fall, player.position);
        Near(b0 - 0.66667f * along, block.position);
        Vector3 p1 = player.position, b1 = block.position;
        Run("1 P0Fire1");
        // Next step: the player's speed 166.6667 × 0.98 + 8 = 171.3333 gives 3.42667 units, and
        // the block's 33.3333 × 0.98 + 1.6 = 34.2667 gives 0.68533.
        Near(p1 + (166.6667f * 0.98f + 8) * 0.02f * along + 3 * fall, player.position);
        Near(b1 - (33.3333f * 0.98f + 1.6f) * 0.02f * along, block.position);

        // Single fails unless exactly one enabled LineRenderer is in the scene.
        LineRenderer chain = SceneManager.objects.Select(o => o.GetComponent<LineRenderer>()).Single(l => l != null && l.enabled);
        // The chain's block end moves with the block, by its shift since b0.
        Near(attach + block.position - b0, chain.positions[0]);
        Near(player.position - 3 * fall, chain.positions[1]);
        Assert.Equal(10, chain.startWidth);
        // One frame without Fire1 disables the chain.
        Run("1");
        Assert.False(chain.enabled);
    }

    [Fact]
    public void AMissHooksNothingButPlaysTheSoundAndTurnsGravityOn()
    {
        Game(2);
        Run("1");
        // Fifty frames to the right move the aim ray off the block, so the hook misses.
        Run("50 P0Right");
        Transform player = Entity(0).transform;
        Vector3 start = player.position;
        Run("1 P0Fire1");
        Assert.Contains("[sound] play Hook_03", output.ToString());
        Vector3 p1 = player.position;
        Run("1");
        Vector3 p2 = player.position;
        Run("1");
        // Each frame's drop grows by one fall, which is free fall, and x and z stay exactly at
        // their start.
        Near(p2 + (p2 - p1) + fall, player.position);
        Assert.Equal(start.x, player.position.x);
        Assert.Equal(start.z, player.position.z);
        Assert.DoesNotContain(SceneManager.objects, o => o.GetComponent<LineRenderer>()?.enabled == true);
    }

    [Fact]
    public void TheHookedBlockMovesAFifthAsMuchAsThePlayerAndKeeps98PercentOfItsSpeed()
    {
        Game(2);
        Run("1");
        Transform player = Entity(0).transform, block = GameObject.Find("Block").transform;
        Run("1 P0Fire1");
        Vector3 p0 = player.position, b0 = block.position;
        Run("1");
        Vector3 b1 = block.position;
        // The player's z-change is −5 times the block's, to 3 decimal places.
        Assert.Equal(-5 * (b1.z - b0.z), player.position.z - p0.z, 3);
        Run("1");
        // With the hook released, the block's next step keeps 98 % of the last.
        Assert.Equal(0.98f * (b1.z - b0.z), block.position.z - b1.z, 4);
    }
}
