/*
 * Drives a spawn controller through the stub's frame loop and counts the clones it places under
 * its own transform, capturing console output to check the spawn log line and the missing-prefab
 * warning. Timing checks stop one frame before an expected spawn and then run that single frame.
 * Because Time is static and shared, the expected counts depend on tests not running in parallel.
 */
using System;
using System.IO;
using Assets.Scripts;
using Assets.Scripts.BI_Spawner;
using UnityEngine;
using Xunit;

public class SpawnTests
{
    private static Demo_SpawnController Controller(float delay)
    {
        var spawner = new GameObject("Spawner").AddComponent<BI_GameObjectSpawner>();
        spawner.prefabs = new[] { new GameObject("Enemy") };
        var controller = new GameObject("SpawnController").AddComponent<Demo_SpawnController>();
        controller.gameObjectToSpawn = "Enemy";
        controller.delay = delay;
        controller.spawner = spawner;
        return controller;
    }

    [Fact]
    public void ControllerSpawnsUnderItselfOnceEveryDelay()
    {
        var output = new StringWriter();
        Console.SetOut(output);
        var controller = Controller(1);
        // 191 frames of 1/64 s stop just short of 3 s, so two spawns are expected, and the 192nd
        // frame brings the third.
        FrameLoop.Run(64 * 3 - 1, controller.gameObject);
        Assert.Equal(2, controller.transform.children.Count);
        FrameLoop.Run(1, controller.gameObject);
        Assert.Equal(3, controller.transform.children.Count);
        Assert.Contains("Spawned GameObject: Enemy(Clone)", output.ToString());
    }

    [Fact]
    public void ChangedDelayRestartsTheCountdown()
    {
        var controller = Controller(1);
        FrameLoop.Run(32, controller.gameObject);
        controller.delay = 2;
        // Had the 2 s delay counted from the start, a spawn would fall 96 frames after the change.
        // Running 127 frames with no child shows the countdown restarted at the change.
        FrameLoop.Run(64 * 2 - 1, controller.gameObject);
        Assert.Empty(controller.transform.children);
        FrameLoop.Run(1, controller.gameObject);
        Assert.Single(controller.transform.children);
    }

    [Fact]
    public void RequestSpawnHandsTheNamedObjectOnOrNothing()
    {
        var spawner = Controller(1).spawner;
        var parent = new GameObject("Parent").transform;
        GameObject spawned = null;
        spawner.RequestSpawn(new BI_GameObjectSpawnParams { name = "Enemy", parent = parent }, go => spawned = go);
        Assert.Equal("Enemy(Clone)", spawned.name);
        Assert.Same(parent, spawned.transform.parent);

        var warnings = new StringWriter();
        Console.SetError(warnings);
        // The callback throws, so any call for an unknown name would fail the test. The parent
        // still has only its first clone.
        spawner.RequestSpawn(new BI_GameObjectSpawnParams { name = "Ghost", parent = parent }, go => throw new Exception("called"));
        Assert.Single(parent.children);
        Assert.Contains("Ghost", warnings.ToString());
    }
}
