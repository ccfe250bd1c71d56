/*
 * On enable, makes an enemy launch a pooled spit projectile at a jittered angle and repeat every
 * spitTime seconds, tagging itself as the launcher. Disabling cancels the pending repeat.
 */
using UnityEngine;

public class ShootSpit : MonoBehaviour {

  public Transform spitSpawn;
  public float spitTime = 5;
  public float spitRandom = 5f;

  void OnEnable() {
    Spit();
  }

  void OnDisable() {
    CancelInvoke("Spit");
  }

  void Spit() {
    GameObject pooledObject = PoolManager.current.GetPooledObject("Spit");
    if (pooledObject != null) {
      pooledObject.transform.position = spitSpawn.position;
      pooledObject.transform.rotation = spitSpawn.rotation * Quaternion.Euler(0, 0, Random.Range(-spitRandom, spitRandom));
      pooledObject.GetComponent<BulletHit2D>().launcher = gameObject;
      pooledObject.SetActive(true);
    }
    Invoke("Spit", spitTime);
  }

}
