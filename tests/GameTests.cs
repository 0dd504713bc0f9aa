/*
 * Checks the game scripts in the example's scene, which the constructor clears and builds anew for
 * each test. Each test drives Scene.Frame with held keys, then reads positions, the scripts'
 * static flags and the score text. Frames steps a fixed count. Until steps until a condition holds
 * and reports whether it held within 2000 frames. Land waits in the same way for
 * PlayerScript.isGrounded and fails the test if that never comes.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The scripts keep static state, so the tests run one at a time, each in the example's scene built anew.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// The spawner's EventScript; the tests clone its Enemy1 template at its position, (0, 100),
    /// well away from the play area.
    /// </summary>
    readonly EventScript events;

    public GameTests()
    {
        // Clear has to come before Build, or the new scene would share the list with the last
        // test's objects, started scripts and held keys.
        Scene.Clear();
        events = Level.Build();
    }

    static GameObject Player => GameObject.Find("Player");
    static PlayerScript Script => Player.GetComponent<PlayerScript>();
    static Vector3 Position => Player.transform.position;
    static string Score => GameObject.Find("Main Camera").GetComponent<Text>().text;
    /// <summary>
    /// Clones keep the template's name, since Instantiate copies it, so this counts every live
    /// wall.
    /// </summary>
    static int Walls => Scene.objects.Count(g => g.name == "Wall");

    static void Frames(int count, params string[] keys)
    {
        for (int i = 0; i < count; i++)
        {
            Scene.Frame(keys);
        }
    }

    // Runs frames with the keys held until done holds, 2000 at most.
    static bool Until(Func<bool> done, params string[] keys)
    {
        for (int i = 0; i < 2000 && !done(); i++)
        {
            Scene.Frame(keys);
        }
        // Asks once more because the loop stops after the 2000th frame without checking it.
        return done();
    }

    static void Land(params string[] keys) => Assert.True(Until(() => Script.isGrounded, keys));

    // GeneralScript

    [Fact]
    public void StartTakesTheScreenFromTheCameraAndLaysOutTheColumns()
    {
        Scene.Frame();
        // Half the screen's height is the camera's orthographicSize of 10, and half its width is
        // 10 times the 4/3 aspect, about 13.33.
        Assert.Equal((10f, -10f, 10 * (4f / 3), -10 * (4f / 3)), (GeneralScript.top, GeneralScript.bottom, GeneralScript.right, GeneralScript.left));
        var columns = Scene.objects.Where(g => g.GetComponent<ColumnScript>() != null).Select(g => (g.transform.position.x, g.transform.position.y));
        Assert.Equal(new[] { (0.5f, -2f), (-3f, -4.5f), (3f, -7f), (-11.5f, -11.5f), (11.5f, -11.5f), (-6f, -7.5f), (6f, -11f), (0f, -9.5f) }, columns);
        Assert.Equal("Score = 0", Score);
    }

    // PlayerScript

    [Fact]
    public void PlayerFallsFromAboveTheTopLandsOnAPlatformAndLeavesIt()
    {
        Scene.Frame();
        Assert.Equal(13, Position.y, 1);
        Assert.False(PlayerScript.gameStart);
        Land();
        Assert.True(PlayerScript.gameStart);
        // 0.9 is half the player's 1.8 height, so its feet rest at y 0.
        Assert.Equal(0.9, Position.y, 3);
        Assert.True(Until(() => !Script.isGrounded, "right"));
        Assert.Equal(3.4, Position.x, 1);
    }

    [Fact]
    public void ArrowsAndLettersMoveThePlayerByFrameTimeAndStopItAtTheEdges()
    {
        Land();
        Frames(60, "right");
        // The player moves one unit a second: 60 frames of 1/60 s held right end at x 1, and 30
        // frames of a take off 0.5.
        Assert.Equal(1, Position.x, 3);
        Frames(30, "a");
        Assert.Equal(0.5, Position.x, 3);
        Frames(900, "d");
        // 900 frames would carry the player 15 units, well past the 13.33 edge, so an exact match
        // shows clamping.
        Assert.Equal(GeneralScript.right, Position.x);
        Scene.Clear();
        Level.Build();
        Frames(900, "left");
        Assert.Equal(GeneralScript.left, Position.x);
    }

    [Fact]
    public void SpaceJumpsOnlyFromTheGroundStandingAndColumnsLetARisingPlayerThrough()
    {
        // Space pressed while falling from the start gives no jump, so the velocity stays
        // downward.
        Scene.Frame("space");
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y < 0);
        Land();
        Scene.Frame("down");
        // While down is held, space does not jump.
        Scene.Frame("down", "space");
        Assert.True(Script.isGrounded);
        // The empty frame lets go of space, so the next space is a fresh press, as GetButtonDown
        // needs space absent in the frame before.
        Scene.Frame();
        Scene.Frame("space");
        Scene.Frame();
        var colliders = Scene.objects.Where(g => g.GetComponent<ColumnScript>() != null).Select(g => g.GetComponent<BoxCollider>()).ToList();
        Assert.True(PlayerScript.Up);
        // While the player rises, every column's collider is off; all come back once Up clears.
        Assert.All(colliders, c => Assert.False(c.enabled));
        Assert.True(Until(() => !PlayerScript.Up));
        Assert.All(colliders, c => Assert.True(c.enabled));
        Land();
        Assert.Equal(0.9, Position.y, 3);
    }

    [Fact]
    public void DownOrSDucksOnTheGroundAndLettingGoStandsUp()
    {
        Scene.Frame("down");
        float y = Position.y;
        Scene.Frame();
        Assert.False(Script.ducking);
        // Down in the air starts no duck, and the player goes on falling.
        Assert.True(Position.y < y);
        Land("s");
        // The s let go in the frame that down starts a duck does not undo it.
        Scene.Frame("down");
        Assert.True(Script.ducking);
        // A duck halves the height, 1.8 to 0.9, and moves the centre to 0.45 so the feet stay at
        // 0.
        Assert.Equal((0.9f, 0.45), (Player.transform.localScale.y, Math.Round(Position.y, 3)));
        Scene.Frame();
        Assert.Equal((1.8f, 0.9), (Player.transform.localScale.y, Math.Round(Position.y, 3)));
        Scene.Frame("s");
        Assert.True(Script.ducking);
    }

    // EventScript

    [Fact]
    public void HazardsSpawnAfterTheStartOneAtATimeAndWinWhenAllHaveLeft()
    {
        Frames(60);
        // No wall comes before the player first lands, however many frames pass.
        Assert.Equal(0, Walls);
        Land();
        Scene.Frame();
        Assert.Equal(1, Walls);
        Assert.True(Until(() =>
        {
            Assert.True(Walls <= 1);
            // Win may only be set once currIndex has reached 3.
            Assert.True(!GeneralScript.Win || EventScript.currIndex == 3);
            return GeneralScript.Win;
        }));
        Assert.Equal(3, EventScript.currIndex);
    }

    [Fact]
    public void TouchingDangerEndsTheGameAndNoFurtherHazardSpawns()
    {
        Land();
        // Adds a second shuriken; Until then waits for any Danger contact to set GameOver.
        Object.Instantiate(GameObject.Find("Shuriken"), events.transform.position, default);
        Assert.True(Until(() => GeneralScript.GameOver));
        Frames(400);
        Assert.Equal(0, Walls);
        // After GameOver the index stays at 1 and no wall spawns in the next 400 frames.
        Assert.Equal(1, EventScript.currIndex);
        Assert.False(GeneralScript.Win);
    }

    // ScaleWallScript

    [Fact]
    public void WallsEnterOffEitherSideGrowToTheMiddleShrinkPastItAndLeave()
    {
        Scene.Frame();
        // Removing the player stops anything from ending the game while the walls run.
        Object.Destroy(Player);
        var sides = new System.Collections.Generic.HashSet<bool>();
        // The wall's side is chosen at random, so up to 64 clones are tried to see both sides; a
        // clone on a side already seen is destroyed.
        for (int i = 0; i < 64 && sides.Count < 2; i++)
        {
            var wall = Object.Instantiate(events.Enemy1, events.transform.position, default).transform;
            Scene.Frame();
            bool fromLeft = wall.position.x < 0;
            if (!sides.Add(fromLeft))
            {
                Object.Destroy(wall.gameObject);
                continue;
            }
            // A wall starts 9.8 beyond the edge on its side, level with the bottom of the screen.
            Assert.Equal(fromLeft ? GeneralScript.left - 9.8 : GeneralScript.right + 9.8, wall.position.x, 3);
            Assert.Equal(GeneralScript.bottom, wall.position.y);
            int index = EventScript.currIndex;
            float height = wall.localScale.y;
            while (Scene.objects.Contains(wall.gameObject))
            {
                Scene.Frame();
                bool approaching = fromLeft ? wall.position.x < 0 : wall.position.x > 0;
                // The height changes by the template's yScale of 0.12 each frame, growing while
                // the wall nears x 0 and shrinking after it passes.
                Assert.Equal(height + (approaching ? 0.12 : -0.12), wall.localScale.y, 3);
                height = wall.localScale.y;
            }
            Assert.Equal(index + 1, EventScript.currIndex);
            Assert.True(fromLeft ? wall.position.x > GeneralScript.right : wall.position.x < GeneralScript.left);
        }
        Assert.Equal(2, sides.Count);
    }

    // ShurikenScript

    [Fact]
    public void ShurikenStartsAtTheLeftEdgeAndTurnsWhileMovingRight()
    {
        Scene.Frame();
        var shuriken = GameObject.Find("Shuriken").transform;
        var (x, rotation) = (shuriken.position.x, shuriken.rotation);
        Assert.Equal(GeneralScript.left + 0.2, x, 3);
        Scene.Frame();
        // The shuriken moves 0.2 a frame along x and stays at y 0.
        Assert.Equal(x + 0.2, shuriken.position.x, 3);
        Assert.Equal(0, shuriken.position.y);
        Assert.NotEqual(rotation, shuriken.rotation);
    }

    // PointGroupScript

    [Fact]
    public void PointsAppearAtTheOriginAndTouchingThemScoresAndRemovesThem()
    {
        events.CreatePoints();
        Scene.Frame();
        var group = Scene.objects.Single(g => g.tag == "Point");
        Assert.Equal((0f, 0f), (group.transform.position.x, group.transform.position.y));
        // Until waits for the player's touch to remove the group; the score is read after one more
        // frame.
        Assert.True(Until(() => !Scene.objects.Contains(group)));
        Scene.Frame();
        Assert.Equal("Score = 1", Score);
    }
}
