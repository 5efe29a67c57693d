// Stand-in for the pooling package Ez.Pooly (not the package, written from this game's calls):
// Spawn reuses a despawned copy of that name or copies the prefab that Resources holds under it;
// Despawn switches the copy off and keeps it for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace Ez.Pooly
{
    public static class Pooly
    {
        static readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();
        static readonly Dictionary<Transform, string> itemNames = new Dictionary<Transform, string>();

        public static Transform Spawn(string itemName, Vector3 position, Vector3 rotation, Vector3 scale)
        {
            Transform item = null;
            if (despawned.TryGetValue(itemName, out List<Transform> free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0)
                {
                    item = free[0];
                    free.RemoveAt(0);
                }
            }
            if (item == null)
            {
                item = Object.Instantiate((GameObject)Resources.Load(itemName), position, Quaternion.Euler(rotation)).transform;
                itemNames[item] = itemName;
            }
            item.position = position;
            item.eulerAngles = rotation;
            item.localScale = scale;
            item.gameObject.SetActive(true);
            return item;
        }

        public static void Despawn(Transform item)
        {
            item.gameObject.SetActive(false);
            if (!despawned.ContainsKey(itemNames[item]))
                despawned[itemNames[item]] = new List<Transform>();
            despawned[itemNames[item]].Add(item);
        }
    }
}
