/*
 * Recycles GameObject instances per prefab, keyed by the prefab's instance ID. On first use, Spawn
 * creates a pool of m_DefaultMaximumObjects inactive copies. It then takes the oldest copy from
 * the queue, activates and places it, and puts it back at the tail, so copies are reused in
 * round-robin order. Remove only deactivates an object, which stays in its queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelraTo.ThirdPersonSystem
{
    public class ObjectPooler : MonoBehaviour
    {
        private Dictionary<int, Queue<GameObject>> PoolDictionary;

        public static ObjectPooler Instance;
        [SerializeField]
        private int m_DefaultMaximumObjects = 50;

        private void Awake()
        {
            // The latest ObjectPooler to run Awake becomes Instance, replacing any earlier one.
            if (Instance != null)
                Instance = null;

            Instance = this;

            PoolDictionary = new Dictionary<int, Queue<GameObject>>();
        }

        public void CreatePool(GameObject objectToPool, int amount)
        {
            // A pool is built only once per prefab; a later call with a different amount leaves
            // the existing pool as it is.
            if (!PoolDictionary.ContainsKey(objectToPool.GetInstanceID()))
            {
                Queue<GameObject> prefabQueue = new Queue<GameObject>();
                for (int i = 0; i < amount; i++)
                {
                    GameObject instanciateObject = Instantiate(objectToPool, transform);

                    instanciateObject.SetActive(false);

                    prefabQueue.Enqueue(instanciateObject);
                }
                PoolDictionary.Add(objectToPool.GetInstanceID(), prefabQueue);
            }
        }

        public GameObject Spawn(GameObject objectToSpawn, Vector3 position, Quaternion rotation, Transform parent = null)
        {
            CreatePool(objectToSpawn, m_DefaultMaximumObjects);

            // With the default 50 copies, the 51st Spawn of a prefab returns the copy handed out
            // first, whether or not it was removed.
            GameObject objectToReuse = PoolDictionary[objectToSpawn.GetInstanceID()].Dequeue();

            objectToReuse.SetActive(true);

            objectToReuse.transform.position = position;
            objectToReuse.transform.rotation = rotation;

            if (parent != null)
                objectToReuse.transform.parent = parent;

            PoolDictionary[objectToSpawn.GetInstanceID()].Enqueue(objectToReuse);

            return objectToReuse;
        }

        public GameObject Spawn(GameObject spawnObject)
        {
            return Spawn(spawnObject, Vector3.zero, Quaternion.identity);
        }

        public void Remove(GameObject target)
        {
            target.SetActive(false);
        }

    }
}
