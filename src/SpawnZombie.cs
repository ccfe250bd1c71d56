/*
 * Queues zombie spawn requests at night and releases them in one batch at a random point around
 * the player. The queue is held while that point overlaps a building trigger.
 */
using UnityEngine;

public class SpawnZombie : MonoBehaviour {
  public string objectType;
  public GameObject player;
  public float spread = 10;
  public Light daylight;
  bool canSpawn = true;
  int spawns = 0;

  public void SpawnPoolZombie() {
    // Requests only count while the light's intensity is below 4; daytime requests are dropped.
    if (daylight.intensity<4) {
      spawns++;
      Debug.Log("spawn queue: " + spawns);
    }
  }

  void Update(){
    // Every frame, moves to a random point on a ring between half of spread and spread from the
    // player; with spread 10 that is 5 to 10 units away.
    float randomAngle = Random.Range(0, 2 * Mathf.PI);
    float randomDistance = Random.Range(spread*0.5f, spread);
    transform.position = new Vector3(player.transform.position.x + Mathf.Sin(randomAngle) * randomDistance, player.transform.position.y + Mathf.Cos(randomAngle) * randomDistance, transform.position.z);
    if (canSpawn) {
      if (spawns > 0) {
        for(int i=0; i<spawns; i++) {
          GameObject pooledObject = PoolManager.current.GetPooledObject(objectType);
          if (pooledObject != null) {
            pooledObject.transform.position = transform.position;
            pooledObject.transform.rotation = transform.rotation;
            pooledObject.SetActive(true);
          }
        }
        // All the queued zombies appear at the single point picked this frame.
        spawns = 0;
        Debug.Log("did spawn cycle");
      }
    }
  }

  void OnTriggerEnter2D(Collider2D other) {
    if(other.CompareTag("Building")) {
      canSpawn = false;
    }
    Debug.Log("entered " + other.name);
  }

  void OnTriggerExit2D(Collider2D other) {
    if(other.CompareTag("Building")) {
      canSpawn = true;
    }
    Debug.Log("left " + other.name);
  }
}
