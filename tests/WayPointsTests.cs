using UnityEngine;
using Xunit;

// Frames share the engine's static Time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WayPointsTests
{
    // A runner at the origin, with waypoints "10", "9" and "1" made out of numeric order.
    private static (GOWayPointsRun, Transform) Scene()
    {
        var root = new GameObject("WayPoints").transform;
        foreach (var (name, x, z) in new[] { ("10", 0, 4), ("9", 4, 4), ("1", 4, 0) })
        {
            var point = new GameObject(name).transform;
            point.parent = root;
            point.position = new Vector3(x, 0, z);
        }
        var runner = new GameObject("Runner");
        runner.AddComponent<CharacterController>();
        var script = runner.AddComponent<GOWayPointsRun>();
        script.wayPoints = root;
        script.patrolSpeed = 4;
        return (script, root);
    }

    // The waypoints reached, in order, over that many frames.
    private static string Visits(GOWayPointsRun script, Transform root, int frames)
    {
        var visits = "";
        for (int i = 0; i < frames; i++)
        {
            FrameLoop.Run(1, script.gameObject);
            foreach (var point in root.children)
                if ((point.position - script.transform.position).magnitude < 0.5f && !visits.EndsWith(" " + point.name))
                    visits += " " + point.name;
        }
        return visits.Trim();
    }

    // In numeric order ("9" before "10"); after the last, back to the first only with loop.
    [Theory]
    [InlineData(false, "1 9 10")]
    [InlineData(true, "1 9 10 1 9")]
    public void PatrolTakesWaypointsInNumericOrder(bool loop, string visits)
    {
        var (script, root) = Scene();
        script.loop = loop;
        Assert.Equal(visits, Visits(script, root, 64 * 5));
    }

    [Fact]
    public void PauseDurationHoldsTheRunnerAtAWaypoint()
    {
        var (script, root) = Scene();
        script.pauseDuration = 1;
        // At "1" from 0.875 s to 1.875 s; without the pause, at "9" by 1.75 s.
        Assert.Equal("1", Visits(script, root, 112));
        Assert.Equal("1 9", Visits(script, root, 80));
    }

    [Fact]
    public void ChaseHeadsForTheTarget()
    {
        var (script, _) = Scene();
        script.isPlayer = true;
        script.fps_transform = new GameObject("Player").transform;
        script.fps_transform.position = new Vector3(-3, 0, -4);
        FrameLoop.Run(96, script.gameObject);
        Assert.True((script.fps_transform.position - script.transform.position).magnitude < 0.5f);
    }

    [Fact]
    public void EmptyWaypointRootLeavesTheRunnerWhereItIs()
    {
        var (script, _) = Scene();
        script.wayPoints = new GameObject("WayPoints").transform;
        FrameLoop.Run(64, script.gameObject);
        Assert.Equal(0, script.transform.position.magnitude);
    }
}
