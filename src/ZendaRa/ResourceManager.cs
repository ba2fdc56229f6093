using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Object pools by name. A pool object carries a PoolObject, whose InitOnce runs once when the
    /// object is made. Objects destroyed meanwhile (by a scene change or their owner) are skipped.
    /// </summary>
    public class ResourceManager : Singleton<ResourceManager>
    {
        private Dictionary<string, Stack<GameObject>> poolDictionary = new Dictionary<string, Stack<GameObject>>();

        /// <summary>
        /// poolName is the resource path of the object, or with createEmpty a name for new empty
        /// objects. The first request makes initialSize objects; an empty pool makes a new one only
        /// with autoResize, otherwise it gives null. componentType is added where the object lacks
        /// it.
        /// </summary>
        public GameObject GetObjectFromPool(string poolName, bool autoResize, int initialSize, Type componentType, bool createEmpty)
        {
            Stack<GameObject> pool;
            if (!poolDictionary.TryGetValue(poolName, out pool))
            {
                pool = new Stack<GameObject>();
                poolDictionary.Add(poolName, pool);
                for (int i = 0; i < initialSize; i++)
                {
                    GameObject pooledObject = CreateObject(poolName, componentType, createEmpty);
                    ReturnObjectToPool(pooledObject);
                }
            }

            GameObject obj = null;
            while (obj == null && pool.Count > 0)
            {
                obj = pool.Pop();
            }

            if (obj == null)
            {
                if (!autoResize)
                {
                    return null;
                }
                obj = CreateObject(poolName, componentType, createEmpty);
            }

            obj.GetComponent<PoolObject>().isPooled = false;
            obj.SetActive(true);
            return obj;
        }

        /// <summary>
        /// Deactivates the object and keeps it for the next request.
        /// </summary>
        public void ReturnObjectToPool(GameObject obj)
        {
            PoolObject poolObject = obj.GetComponent<PoolObject>();
            poolObject.isPooled = true;
            obj.SetActive(false);
            poolDictionary[poolObject.poolName].Push(obj);
        }

        private GameObject CreateObject(string poolName, Type componentType, bool createEmpty)
        {
            GameObject obj;
            if (createEmpty)
            {
                obj = new GameObject(poolName);
            }
            else
            {
                obj = GameObject.Instantiate(Resources.Load<GameObject>(poolName));
            }

            if (componentType != null && obj.GetComponent(componentType) == null)
            {
                obj.AddComponent(componentType);
            }
            PoolObject poolObject = obj.GetComponent<PoolObject>();
            if (poolObject == null)
            {
                poolObject = obj.AddComponent<PoolObject>();
            }
            poolObject.poolName = poolName;
            poolObject.InitOnce();
            return obj;
        }
    }
}
