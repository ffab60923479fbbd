// Plays the editor's part: builds a small scene and runs the engine's frames.
using System;
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.BI_Spawner;

var wayPoints = new GameObject("WayPoints").transform;
// Three waypoints at (0,0,4), (4,0,4) and (4,0,0), whose names do not follow the order they are
// created in.
foreach (var (name, x, z) in new[] { ("10", 0, 4), ("2", 4, 4), ("1", 4, 0) })
{
    var point = new GameObject(name).transform;
    point.parent = wayPoints;
    point.position = new Vector3(x, 0, z);
}

var runner = new GameObject("Runner");
runner.AddComponent<CharacterController>();
runner.AddComponent<GOWayPointsRun>().wayPoints = wayPoints;

var spawner = new GameObject("Spawner").AddComponent<BI_GameObjectSpawner>();
spawner.prefabs = new[] { new GameObject("Enemy") };
var controller = new GameObject("SpawnController").AddComponent<Demo_SpawnController>();
controller.gameObjectToSpawn = "Enemy";
controller.delay = 2;
controller.spawner = spawner;

// Each pass runs 32 frames of the stub's fixed 1/64 s, so Time.time rises by 0.5 s per printed
// line and reaches 6.0 s after the twelfth.
for (int i = 1; i <= 12; i++)
{
    FrameLoop.Run(32, runner, controller.gameObject);
    Console.WriteLine($"t={Time.time:F1}s runner at {runner.transform.position}");
}
