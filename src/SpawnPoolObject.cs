/*
 * When SpawnPool is called, activates a pooled object of objectType at this transform; nothing
 * happens when the pool returns null.
 */
using UnityEngine;

public class SpawnPoolObject : MonoBehaviour {

    public string objectType;

    public void SpawnPool() {
    GameObject pooledObject = PoolManager.current.GetPooledObject(objectType);
    if (pooledObject != null) {
      pooledObject.transform.position = transform.position;
      pooledObject.transform.rotation = transform.rotation;
      pooledObject.SetActive(true);
    }
  }
}
