/*
 * Tracks the player's health and handles both damage and shop-bought healing in one method. It
 * broadcasts each new value through the static OnUpdateHealth event, and once health reaches zero
 * it spawns a ring of explosions and deactivates the object.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour {
  public int health =100;
  public int maxHealth = 100;
  public GameObject explosionPrefab;
  public float adjustExplosionAngle;
  public delegate void UpdateHealth(int newHealth);
  public static event UpdateHealth OnUpdateHealth;

  void OnEnable() {
    ShopUI.OnBuyHealth += TakeDamage;
  }

  void OnDisable() {
    ShopUI.OnBuyHealth -= TakeDamage;
  }

  void Start () {
    SendHealthData();
  }

  public void TakeDamage(int damage){
    // Healing arrives from ShopUI as negative damage: -20 on 90 gives 110, which is then clamped
    // to 100. Only positive damage spawns an explosion.
    health -= damage;
    if (health > maxHealth) {
      health = maxHealth;
    }
    SendHealthData();
    if (damage > 0) {
      Quaternion quaternion = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z + adjustExplosionAngle);
      Instantiate(explosionPrefab, transform.position, quaternion);
    }
    if (health <= 0) {
      Die();
    }
  }

  void Die(){
    Quaternion quaternion = transform.rotation;
    for (int i = 0; i < 12; i++) {
      Instantiate(explosionPrefab, transform.position, quaternion);
      quaternion *= Quaternion.Euler(0,0,30);
    }
    gameObject.SetActive(false);
  }

  void SendHealthData(){
    if(OnUpdateHealth!=null){
      OnUpdateHealth(health);
    }
  }
}
