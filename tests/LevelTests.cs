/*
 * Tests of the level system, driven frame by frame: chunk items built by id through the factory
 * singleton, the builder that rebuilds its root item on a release input, chunk queries for lane
 * enemies and bounds, the level manager laying chunks ahead of a running player, layout weights,
 * and recycling through a pool. Each test inherits an empty scene and Random seeded with 1 from
 * GameTest, so the random layout picks repeat from run to run. Input must be set before the
 * Host.Step that is meant to see it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    static ItemFactory Factory => MonoBehaviorSingleton<ItemFactory>.Instance;
    static LevelRandomManager Level => MonoBehaviorSingleton<LevelRandomManager>.Instance;

    /// <summary>
    /// The cast throws if the id yields an item that is not a ChunkItemRoot, which fails the test
    /// at once.
    /// </summary>
    static ChunkItemRoot Build(string id) => (ChunkItemRoot)Factory.BuildItem(Quaternion.identity, Vector3.forward, Vector3.down, id);

    /// <summary>
    /// Reads activeSelf, not activeInHierarchy, so only the child's own switch counts; a wrong path
    /// makes Find return null and the test fails on the dereference.
    /// </summary>
    static bool On(Component root, string path) => root.transform.Find(path).gameObject.activeSelf;

    /// <summary>The player as its scene holds it: the character with its controller and animator.</summary>
    static Transform MakePlayer() =>
        Make("Player", typeof(CharacterController), typeof(Animator), typeof(Character), typeof(CharStateMachine)).transform;

    [Fact]
    public void ItemBuilderBuildsTheRootItemFacingTheCameraAndRebuildsItOnRelease()
    {
        var cam = Make("Camera", typeof(Camera));
        cam.tag = "MainCamera";
        // LookRotation of (1, 0, 1) turns the camera 45 degrees to the right, so matching its
        // forward shows the item was turned too, not left at identity.
        cam.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 1));
        var builder = Make("Builder", typeof(ItemBuilder)).GetComponent<ItemBuilder>();
        builder.lightObject = Make("Light", typeof(Light)).GetComponent<Light>();
        builder.rootItemId = "Chunk";

        // A frame with no input builds nothing; only a released Space or an ended touch does.
        Host.Step(0.05f);
        Assert.Null(Object.FindObjectOfType<ChunkItemRoot>());
        Input.SetFrameInput(keysUp: new[] { KeyCode.Space });
        Host.Step(0.05f);
        var first = Object.FindObjectOfType<ChunkItemRoot>();
        // Directions are compared within 1e-3 rather than exactly because rotations are floats.
        Assert.True((first.transform.forward - cam.transform.forward).magnitude < 1e-3f);
        // Level 0 weighs Easy 3, Medium 1, Hard 0; an IgnoreLayout and an IgnoreItemReference are never kept.
        Assert.True(On(first, "Easy") ^ On(first, "Medium"));
        Assert.False(On(first, "Hard") || On(first, "Unused") || On(first, "Crate"));
        Assert.False(first.IsEnd);

        // An ended touch rebuilds the same way a released Space does.
        Input.SetFrameInput(touches: new[] { new Touch { phase = TouchPhase.Ended } });
        Host.Step(0.05f);
        // The old item is gone, so it compares equal to null under the engine's == on destroyed
        // objects; Assert.Null would see the live reference and fail.
        Assert.True(first == null);
        var second = Object.FindObjectOfType<ChunkItemRoot>();
        Assert.False(second.IsEnd);

        // Changing the id between releases makes the next rebuild use the end item.
        builder.rootItemId = "End";
        Input.SetFrameInput(keysUp: new[] { KeyCode.Space });
        Host.Step(0.05f);
        Assert.True(second == null);
        Assert.True(Object.FindObjectOfType<ChunkItemRoot>().IsEnd);
    }

    [Fact]
    public void ChunkItemRootHidesBossesFindsTheEnemyInALaneAndResets()
    {
        var player = MakePlayer();
        // At z 15 the player is past the lane 4 monster at z 10, so that lane yields null.
        player.position = new Vector3(0, 0, 15);
        // A mission with its primary objective still open makes a new chunk show its boss arena;
        // once the objective is completed, a new chunk hides it.
        MonoBehaviorSingleton<MissionManager>.Instance.StartMission(0, 0);

        var chunk = Build("Chunk");
        Assert.True(On(chunk, "BossArena"));
        Assert.Equal(4, chunk.EnemiesPerLane.Length);
        // Lane 1 holds monsters at z 20 and 40, lane 2 at 30, lane 4 at 10 (behind the player), lane 0 none.
        Assert.Equal("Near", chunk.GetEnemyInLane(1).name);
        Assert.Equal("Middle", chunk.GetEnemyInLane(2).name);
        Assert.Null(chunk.GetEnemyInLane(4));
        Assert.Null(chunk.GetEnemyInLane(0));
        Assert.Null(chunk.GetEnemyInLane(3));
        // Hiding the nearest monster makes the next one ahead, at z 40, the answer until Reset
        // turns it back on.
        chunk.GetEnemyInLane(1).gameObject.SetActive(false);
        Assert.Equal("Far", chunk.GetEnemyInLane(1).name);
        chunk.Reset();
        Assert.Equal("Near", chunk.GetEnemyInLane(1).name);

        // The chunk ends between z 49 and 51 and does not reach x 12.
        Assert.True(chunk.IsInsideBounds(new Vector3(0, 40, 49)));
        Assert.False(chunk.IsInsideBounds(new Vector3(0, 0, 51)));
        Assert.False(chunk.IsInsideBounds(new Vector3(12, 0, 25)));

        MonoBehaviorSingleton<MissionManager>.Instance.CurrentMission.PrimaryObjective.completed = true;
        var bossless = Build("Chunk");
        Assert.False(On(bossless, "BossArena"));
    }

    [Fact]
    public void LevelRandomManagerLaysTheMissionThenSurvivalChunksAheadOfTheRunningPlayer()
    {
        var player = MakePlayer();
        MonoBehaviorSingleton<PlayerAccount>.Instance.SetActualLocationId(0, false);
        // One connector comes first, at z 10, and the mission's end chunk follows it, reaching z
        // 60.
        Level.SetConnectorsToInstantiate(1);
        Level.reset(false, true);

        var connector = Level.GetChunkAt(new Vector3(0, 0, 10));
        Assert.False(connector.IsEnd);
        Assert.True(Level.GetChunkAt(new Vector3(0, 5, 60)).IsEnd);
        // Six seconds of running bring the player into the end chunk; nothing is laid yet at z
        // 110.
        Run(6f);
        Assert.True(Level.GetChunkAt(player.position).IsEnd);
        Assert.Null(Level.GetChunkAt(new Vector3(0, 0, 110)));

        // Survival goes on after the end chunk with chunks of its location; those left behind are recycled.
        Level.SetCurrentSurvivalLocation(1);
        Run(30f);
        // Past z 320 with y near 0 shows the player kept running on chunks the whole way.
        Assert.True(player.position.z > 320f && Mathf.Abs(player.position.y) < 0.1f);
        Assert.StartsWith("Chunk", Level.GetChunkAt(player.position).name);
        Assert.Null(Level.GetChunkAt(new Vector3(0, 0, 25)));
        Assert.False(connector.gameObject.activeSelf);
        // Chunk 9 on (z 450) is at level 3, past the last row of the weights: the last row (level 2) holds, only Hard layouts.
        Assert.True(On(Level.GetChunkAt(new Vector3(0, 0, 460)), "Hard"));

        // A restart as SurvivalGameLogic.Reset makes it: the chunks go, then new ones from the player's new place.
        Level.reset(false, false);
        // The first argument false drops the chunks and the second false lays none, so the player
        // stands on nothing.
        Assert.Null(Level.GetChunkAt(player.position));
        player.position = Vector3.zero;
        Level.reset(false, true);
        var first = Level.GetChunkAt(new Vector3(0, 0, 10));
        Assert.StartsWith("Chunk", first.name);
        // Keeping the chunks resets their monsters in place.
        first.transform.Find("Monsters/Near").gameObject.SetActive(false);
        // With the first argument true the same chunk object stays and its hidden monster comes
        // back.
        Level.reset(true, true);
        Assert.Same(first, Level.GetChunkAt(new Vector3(0, 0, 10)));
        Assert.True(On(first, "Monsters/Near"));
    }

    [Fact]
    public void LayoutsFollowTheirWeightsAndReferencesTheirProbabilities()
    {
        int medium = 0, coins = 0;
        // 400 builds put the expected counts near 100 medium layouts and 200 coin sets; each range
        // allows 30 or 40 either side.
        for (int i = 0; i < 400; i++)
        {
            var chunk = Build("Chunk");
            Assert.Equal(1, new[] { "Easy", "Medium", "Hard", "Unused" }.Count(layout => On(chunk, layout)));
            Assert.False(On(chunk, "Hard") || On(chunk, "Crate"));
            medium += On(chunk, "Medium") ? 1 : 0;
            coins += On(chunk, "Coins") ? 1 : 0;
            // Recycling each chunk lets the next build reuse it rather than add to the scene.
            chunk.Recycle();
        }
        // Medium weighs 1 of 4 at level 0; the coins are kept with probability 0.5.
        Assert.InRange(medium, 70, 130);
        Assert.InRange(coins, 160, 240);
    }

    [Fact]
    public void RecycledItemsAreReusedAsNewOnesOnlyForTheirOwnPrefab()
    {
        var chunk = Build("Chunk");
        chunk.transform.Find("Monsters/Near").gameObject.SetActive(false);
        chunk.Recycle();
        // A pooled Chunk is not handed out for another id.
        Assert.NotSame(chunk, Build("Connector"));
        var again = Build("Chunk");
        Assert.Same(chunk, again);
        Assert.True(On(again, "Monsters/Near"));
        // The pool held one object, so the next build makes a new one.
        Assert.NotSame(again, Build("Chunk"));

        // A pooled object destroyed meanwhile is not handed out.
        again.Recycle();
        Object.Destroy(again.gameObject);
        var fresh = Build("Chunk");
        Assert.True(fresh != null && fresh.gameObject.activeInHierarchy);
    }
}
