/*
 * Every spawnTime seconds, sends a Spawn message to this object's components, such as SpawnObject.
 */
using UnityEngine;

public class SpawnObjectTimer : MonoBehaviour {
  public float spawnTime = 5f;

  void Start() {
    Invoke("DoSpawn", spawnTime);
  }

  void DoSpawn() {
    SendMessage("Spawn");
    Invoke("DoSpawn", spawnTime);
  }
}
