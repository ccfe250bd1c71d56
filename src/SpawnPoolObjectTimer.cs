/*
 * Every spawnTime seconds, sends SpawnPool to this object's components, repeating by rescheduling
 * itself.
 */
using UnityEngine;

public class SpawnPoolObjectTimer : MonoBehaviour {
  public float spawnTime = 5f;

  void Start() {
    Invoke("DoSpawnPool", spawnTime);
  }

  void DoSpawnPool() {
    SendMessage("SpawnPool");
    Invoke("DoSpawnPool", spawnTime);
  }
}
