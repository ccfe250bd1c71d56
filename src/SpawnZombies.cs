/*
 * When SpawnZombie runs, activates a pooled Zombie at zombieSpawn and plays any attached sound;
 * the sound plays even if the pool returned nothing.
 */
using UnityEngine;

public class SpawnZombies : MonoBehaviour {

  public GameObject player;
  public Transform zombieSpawn;
  public float spread;

  void SpawnZombie() {
    GameObject pooledObject = PoolManager.current.GetPooledObject("Zombie");
    if (pooledObject != null) {
      pooledObject.transform.position = zombieSpawn.position;
      pooledObject.transform.rotation = zombieSpawn.rotation;
      pooledObject.SetActive(true);
    }
    if (GetComponent<AudioSource>() != null) {
      GetComponent<AudioSource>().Play();
    }
  }
}
