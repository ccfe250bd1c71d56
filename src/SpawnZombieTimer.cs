using UnityEngine;

/// <summary>
/// Every spawnTime seconds, picks a zombie type and requests a spawn through SpawnZombie.
/// </summary>
public class SpawnZombieTimer : MonoBehaviour {
  public float spawnTime = 5f;

  void Start() {
    Invoke("DoSpawnPoolZombie", spawnTime);
  }

  void DoSpawnPoolZombie() {
    float rnd = Random.value;
    string type;
    // The odds are 20% fast, 20% brawler, 10% spitter and 50% plain zombie.
    if (rnd<0.2f) {
      type = "Zombie Fast";
    } else if (rnd<0.4f){
      type = "Zombie Brawler";
    } else if (rnd<0.5f) {
      type = "Zombie Spitter";
    } else {
      type = "Zombie";
    }
    GetComponent<SpawnZombie>().objectType = type;
    SendMessage("SpawnPoolZombie");
    Invoke("DoSpawnPoolZombie", spawnTime);
  }
}
