/*
 * Reuses instances per prefab. Spawn looks up the list kept for that prefab, drops entries whose
 * objects were destroyed, and reactivates the first inactive copy, instantiating a new one only
 * when every copy is active. Despawn just deactivates, which hands the copy back to its pool. The
 * string overload first loads the prefab by name. The pools are static, so they outlive scene
 * loads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rooster
{
    public static class PoolUtils
    {
        private static Dictionary<Transform, List<Transform>> pools = new Dictionary<Transform, List<Transform>>();

        public static T Spawn<T>(Transform prefab, Vector3 position, Quaternion rotation)
        {
            List<Transform> pool;
            if (!pools.TryGetValue(prefab, out pool))
            {
                pool = new List<Transform>();
                pools[prefab] = pool;
            }

            pool.RemoveAll((d) => d == null);

            Transform item = pool.Find((d) => !d.gameObject.activeSelf);
            if (item == null)
            {
                item = Object.Instantiate(prefab.gameObject).transform;
                pool.Add(item);
            }

            item.position = position;
            item.localRotation = rotation;
            item.gameObject.SetActive(true);

            return item.GetComponent<T>();
        }

        public static T Spawn<T>(string name, Vector3 position, Quaternion rotation)
        {
            GameObject prefab = (GameObject)Resources.Load(name, typeof(GameObject));

            return Spawn<T>(prefab.transform, position, rotation);
        }

        public static void Despawn(this Transform trans)
        {
            trans.gameObject.SetActive(false);
        }
    }
}
