/*
 * Spawns a named object under this object's transform every `delay` seconds while `doSpawn` is
 * true, and logs each spawned object's name from the spawner's callback.
 */
using UnityEngine;
using Assets.Scripts.BI_Spawner;

namespace Assets.Scripts
{
    /// <summary>
    /// Basic continuous spawn controller for demonstration
    /// </summary>
    public class Demo_SpawnController : MonoBehaviour
    {
        public string gameObjectToSpawn;

        public float delay;

        private float previousDelay;

        public BI_GameObjectSpawner spawner;

        /// <summary>
        /// Seconds left before the next spawn request; it counts down each frame.
        /// </summary>
        private float nextSpawn;

        public bool doSpawn;

        #region MonoBehaviour functions
        // Use this for initialization
        void Start()
        {
            nextSpawn = previousDelay = delay;
            doSpawn = true;
        }

        // Update is called once per frame
        void Update()
        {
            if (doSpawn)
            {
                // A changed `delay` restarts the countdown from the new value.
                if (delay != previousDelay)
                {
                    previousDelay = delay;
                    nextSpawn = delay;
                }

                nextSpawn -= Time.deltaTime;

                if (nextSpawn <= 0)
                {
                    BI_GameObjectSpawnParams goSpawnParams = new BI_GameObjectSpawnParams();
                    goSpawnParams.name = gameObjectToSpawn;
                    goSpawnParams.parent = transform;

                    // The lambda runs with the spawned object once the spawner supplies it.
                    spawner.RequestSpawn(goSpawnParams, (go) =>
                    {
                        Debug.Log(string.Format("Spawned GameObject: {0}", go.name));
                    });

                    // Adding instead of resetting keeps the overshoot: delay 2 and nextSpawn -0.1
                    // gives 1.9. At most one spawn happens per frame.
                    nextSpawn += delay;
                }
            }
        }
        #endregion
    }
}
