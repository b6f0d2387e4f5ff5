using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named pools of inactive copies. An empty pool grows by one copy when asked for more.
/// </summary>
public class ObjectPool : MonoSingleton<ObjectPool>
{
    private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
    private Dictionary<string, Transform> parents = new Dictionary<string, Transform>();

    /// <summary>
    /// Makes count inactive copies under an object named parentName, which survives a scene load
    /// when isDontDestroy is set.
    /// </summary>
    public void InstantiatePool(string poolName, GameObject prefab, int count, string parentName, bool isDontDestroy)
    {
        GameObject parent = new GameObject(parentName);
        if (isDontDestroy)
        {
            DontDestroyOnLoad(parent);
        }
        pools[poolName] = new List<GameObject>();
        prefabs[poolName] = prefab;
        parents[poolName] = parent.transform;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(prefab, parent.transform);
            obj.SetActive(false);
            pools[poolName].Add(obj);
        }
    }

    /// <summary>
    /// Places and activates an inactive copy, then calls its OnSpawn.
    /// </summary>
    public GameObject GetObjectFromPool(string poolName, Vector3 position)
    {
        GameObject obj = pools[poolName].Find(o => !o.activeSelf);
        if (obj == null)
        {
            obj = Instantiate(prefabs[poolName], parents[poolName]);
            pools[poolName].Add(obj);
        }
        obj.transform.position = position;
        obj.SetActive(true);
        obj.GetComponent<IReusable>().OnSpawn();
        return obj;
    }

    public void ReturnObjectToPool(string poolName, GameObject obj)
    {
        obj.GetComponent<IReusable>().OnUnSpawn();
        obj.SetActive(false);
    }
}
