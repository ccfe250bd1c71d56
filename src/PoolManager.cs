using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour {
  public static PoolManager current;
  public GameObject[] pooledObjects;
  public int pooledAmount = 10;
  public bool willGrow = true;
  private List<GameObject>[] pools;

  void Awake() {
    current = this;
  }

  void Start() {
    // All lists exist before any copy is made, since a copy waking up may already ask the pool.
    pools = new List<GameObject>[pooledObjects.Length];
    for (int i = 0; i < pooledObjects.Length; i++) {
      pools[i] = new List<GameObject>();
    }
    for (int i = 0; i < pooledObjects.Length; i++) {
      for (int j = 0; j < pooledAmount; j++) {
        AddPooledObject(i);
      }
    }
  }

  GameObject AddPooledObject(int i) {
    GameObject pooledObject = (GameObject)Instantiate(pooledObjects[i]);
    pooledObject.SetActive(false);
    pools[i].Add(pooledObject);
    return pooledObject;
  }

  /// <summary>
  /// An inactive copy of the named prefab, a new one when all are in use and the pool may grow,
  /// else null.
  /// </summary>
  public GameObject GetPooledObject(string name) {
    for (int i = 0; i < pooledObjects.Length; i++) {
      if (pooledObjects[i].name == name) {
        foreach (GameObject pooledObject in pools[i]) {
          if (!pooledObject.activeInHierarchy) {
            return pooledObject;
          }
        }
        if (willGrow) {
          return AddPooledObject(i);
        }
      }
    }
    return null;
  }
}
