/*
 * Finds the first prefab whose name matches the request, instantiates it under the requested
 * parent and passes the copy to the callback. An unknown name only logs a warning and never calls
 * the callback.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.BI_Spawner
{
    /// <summary>
    /// Spawns prefabs by name on request
    /// </summary>
    public class BI_GameObjectSpawner : MonoBehaviour
    {
        public GameObject[] prefabs;

        public void RequestSpawn(BI_GameObjectSpawnParams spawnParams, Action<GameObject> callback)
        {
            // A null entry in prefabs makes this lambda throw.
            GameObject prefab = Array.Find(prefabs, p => p.name == spawnParams.name);
            if (prefab == null)
            {
                Debug.LogWarning(string.Format("No prefab named {0} to spawn", spawnParams.name));
                return;
            }

            callback(Instantiate(prefab, spawnParams.parent));
        }
    }
}
