using UnityEngine;

/// <summary>
/// The dropped gun. The hero touching it hands its type, ammo and fire stats to the gun in its slot.
/// </summary>
public class GunPickup : MonoBehaviour {
  public int slot = 1;
  public int type = 1;
  public int ammo = 20;
  public float fireTime = 0.1f;
  public float spread = 30;
  public int shots = 3;
  public float random = 2;
  public delegate void Pickup(int slot, int type, int ammo, float fireTime, float spread, int shots, float random);
  public static event Pickup OnPickup;

  void OnTriggerEnter2D(Collider2D other) {
    if (other.CompareTag("Player")) {
      if (OnPickup != null) {
        OnPickup(slot, type, ammo, fireTime, spread, shots, random);
      }
      gameObject.SetActive(false);
    }
  }
}
