using UnityEngine;

namespace Assets.Scripts.BI_Spawner
{
    /// <summary>
    /// What to spawn and where
    /// </summary>
    public class BI_GameObjectSpawnParams
    {
        public string name;

        public Transform parent;
    }
}
