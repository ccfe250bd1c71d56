using UnityEngine;

public class BulletHit2D : MonoBehaviour {
  public float speed = 20;
  public float lifeTime = 1;
  public int damage = 5;
  public GameObject launcher;

  void OnEnable() {
    Invoke("Deactivate", lifeTime);
  }

  void OnDisable() {
    CancelInvoke("Deactivate");
  }

  void Deactivate() {
    // Back to the pool.
    gameObject.SetActive(false);
  }

  void Update() {
    transform.position += transform.up * speed * Time.deltaTime;
  }

  void OnTriggerEnter2D(Collider2D other) {
    // Whatever has no TakeDamage, such as a building, just stops the projectile.
    if (other.gameObject != launcher) {
      other.gameObject.SendMessage("TakeDamage", damage);
      Deactivate();
    }
  }
}
