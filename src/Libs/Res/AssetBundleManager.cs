using System.Collections.Generic;
using UnityEngine;

namespace Libs.Res
{
    /// <summary>
    /// Makes objects from the prefabs that Resources.Load finds.
    /// </summary>
    public class AssetBundleManager
    {
        private static Dictionary<string, GameObject> _prefabCache = new Dictionary<string, GameObject>();

        /// <summary>
        /// Instantiates the prefab at path and returns the new object's T. With cache, the loaded
        /// prefab is kept for the next call with that path.
        /// </summary>
        public static T InstantiateComponent<T>(string path, bool cache) where T : Component
        {
            GameObject prefab;
            if (!_prefabCache.TryGetValue(path, out prefab))
            {
                prefab = Resources.Load<GameObject>(path);
                if (cache)
                {
                    _prefabCache[path] = prefab;
                }
            }
            return Object.Instantiate(prefab).GetComponent<T>();
        }
    }
}
