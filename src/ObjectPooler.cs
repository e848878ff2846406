using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses objects by tag. objectsToPool holds one prefab per tag (the prefab's own tag). The
/// caller places the object it gets and activates it; deactivating it gives it back.
/// </summary>
public class ObjectPooler : MonoBehaviour {
    public static ObjectPooler sharedInstance;
    public List<GameObject> objectsToPool;
    private List<GameObject> pooledObjects = new List<GameObject>();

    void Awake()
    {
        sharedInstance = this;
    }

    /// <summary>
    /// An inactive object with this tag. When every one is in use, a new copy of the tag's prefab
    /// is made (inactive) and kept in the pool. parent, when given, becomes its parent.
    /// </summary>
    public GameObject GetPooledObject(string tag, Transform parent = null)
    {
        GameObject obj = null;
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy && pooledObjects[i].tag == tag)
            {
                obj = pooledObjects[i];
                break;
            }
        }
        if (obj == null)
        {
            for (int i = 0; i < objectsToPool.Count; i++)
            {
                if (objectsToPool[i].tag == tag)
                {
                    obj = Instantiate(objectsToPool[i]);
                    obj.SetActive(false);
                    pooledObjects.Add(obj);
                    break;
                }
            }
        }
        if (parent != null)
        {
            obj.transform.parent = parent;
        }
        return obj;
    }
}
