// Replacement for Lean.Pool: spawns clones of a prefab, reusing despawned ones.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Pool
{
    public class LeanPool : MonoBehaviour
    {
        Dictionary<GameObject, Stack<GameObject>> pools = new Dictionary<GameObject, Stack<GameObject>>();
        Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

        public static GameObject Spawn(GameObject prefab, Transform parent, bool worldPositionStays)
        {
            LeanPool pool = Hidden<LeanPool>.Get;
            if (!pool.pools.TryGetValue(prefab, out Stack<GameObject> free)) pool.pools[prefab] = free = new Stack<GameObject>();
            while (free.Count > 0 && free.Peek() == null) free.Pop();
            GameObject clone = free.Count > 0 ? free.Pop() : Instantiate(prefab);
            pool.prefabOf[clone] = prefab;
            clone.transform.SetParent(parent, worldPositionStays);
            clone.SetActive(true);
            return clone;
        }

        public static void Despawn(GameObject clone, float delay)
        {
            LeanPool pool = Hidden<LeanPool>.Get;
            // Despawn always goes through a coroutine here, so even a delay of 0 deactivates the
            // clone on a later frame; Lean Pool despawns at once for zero delay.
            pool.StartCoroutine(pool.Later(clone, delay));
        }

        IEnumerator Later(GameObject clone, float delay)
        {
            yield return new WaitForSeconds(delay);
            if (clone == null) yield break;
            clone.SetActive(false);
            pools[prefabOf[clone]].Push(clone);
        }
    }
}
