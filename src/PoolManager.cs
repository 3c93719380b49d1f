using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pool per prefab, keyed by the prefab's name. GetObject hands out an inactive instance; the
/// caller places it and turns it on, and turning it off returns it to the pool.
/// </summary>
public class PoolManager : MonoBehaviour
{
    public static PoolManager Instance;

    public GameObject[] prefabs;
    public int poolSize = 3;

    Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    public void InitAllPool()
    {
        pools.Clear();
        for (int i = 0; i < prefabs.Length; i++)
        {
            List<GameObject> pool = new List<GameObject>();
            for (int j = 0; j < poolSize; j++)
            {
                pool.Add(NewObject(prefabs[i]));
            }
            pools[prefabs[i].name] = pool;
        }
    }

    public GameObject GetObject(string name)
    {
        List<GameObject> pool = pools[name];
        for (int i = 0; i < pool.Count; i++)
        {
            // Skips instances destroyed since they were pooled.
            if (pool[i] != null && !pool[i].activeSelf)
            {
                return pool[i];
            }
        }
        GameObject go = NewObject(System.Array.Find(prefabs, p => p.name == name));
        pool.Add(go);
        return go;
    }

    GameObject NewObject(GameObject prefab)
    {
        GameObject go = Instantiate(prefab);
        go.SetActive(false);
        return go;
    }
}
