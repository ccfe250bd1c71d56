/*
 * A gun that fires pooled bullets while its button or axis is held, unless the shop menu is open.
 * A picked-up gun overwrites its firing stats when the pickup's slot matches. When limited ammo
 * runs out, the stats revert to defaults and OnDropGun reports the reset. Fire sets isFiring, and
 * a delayed SetFiring clears it after fireTime, which paces the fire rate.
 */
using UnityEngine;

public class ShootBullet : MonoBehaviour {
  public string fireButton;
  public Transform bulletSpawn;
  public int slot;
  public int type    = 0;
  /// <summary>
  /// A value of -1 means unlimited ammo; counting down and shop refills only apply otherwise.
  /// </summary>
  public int ammo    = -1;
  private float fireTime  = 0.5f;
  private float spread    = 0;
  private int shots       = 1;
  private float random    = 2;
  public float defaultFireTime = 0.5f;
  public float defaultSpread = 0;
  public int defaultShots = 1;
  public float defaultRandom = 2;
  private bool isFiring = false;
  public GameObject UI;

  public delegate void DropGun(int slot, int type, int ammo, float fireTime, float spread, int shots, float random);
  public static event DropGun OnDropGun;

  void OnEnable() {
    GunPickup.OnPickup += HandleonPickup;
    ShopUI.OnBuyAmmo += HandleonBuyAmmo;
    fireTime = defaultFireTime;
    spread = defaultSpread;
    shots = defaultShots;
    random = defaultRandom;
  }
  void OnDisable() {
    GunPickup.OnPickup -= HandleonPickup;
    ShopUI.OnBuyAmmo -= HandleonBuyAmmo;
  }

  void SetFiring() {
    isFiring = false;
  }

  void StopFiring() {
    if (GetComponent<Animator>() != null) {
      GetComponent<Animator>().SetBool("isFiring",false);
    }
  }

  void Fire() {
    isFiring = true;
    for (int i = 0; i < shots; i++) {
      GameObject pooledObject = PoolManager.current.GetPooledObject("Bullet");
      if (pooledObject != null) {
        float bulletSpread = 0f;
        if (shots>1) {
          // Shots are spread evenly across the arc: with 3 shots and spread 30, the offsets are
          // -15, 0 and 15, plus a random jitter in [-random, random].
          bulletSpread = spread*(i/(shots-1f)-0.5f);
        }
        pooledObject.transform.position = bulletSpawn.position;
        pooledObject.transform.rotation = bulletSpawn.rotation * Quaternion.Euler(0, 0, bulletSpread + Random.Range(-random, random));
        pooledObject.SetActive(true);
      }
    }
    if (GetComponent<AudioSource>() != null) {
      GetComponent<AudioSource>().Play();
    }
    if (GetComponent<Animator>() != null) {
      GetComponent<Animator>().SetBool("isFiring",true);
    }
    if(ammo!=-1) {
      ammo--;
    }
    // Each Fire call uses one ammo, however many bullets it launches.
    if(ammo==0) {
      ammo = -1;
      type = 0;
      fireTime = defaultFireTime;
      spread = defaultSpread;
      shots = defaultShots;
      random = defaultRandom;
      if(OnDropGun!=null){
        OnDropGun(slot, type, ammo, fireTime, spread, shots, random);
      }
    }
    Invoke("StopFiring", 0.1f);
    // fireTime is read after a possible reset, so the last limited-ammo shot waits the default
    // delay.
    Invoke("SetFiring", fireTime);
  }

  void Update () {
    if (Input.GetButton(fireButton) || Input.GetAxis(fireButton) > 0f) {
      if (!UI.GetComponent<ShopUI>().inMenu && !isFiring) {
        Fire();
      }
    }
  }

   void HandleonPickup(int newSlot, int newType, int newAmmo, float newFireTime, float newSpread, int newShots, float newRandom) {
    if (newSlot == slot) {
      type = newType;
      ammo = newAmmo;
      fireTime = newFireTime;
      spread = newSpread;
      shots = newShots;
      random = newRandom;
    }
  }

   void HandleonBuyAmmo(int newSlot, int amount) {
    // Ammo cannot be added to a gun with unlimited ammo.
    if (newSlot == slot && ammo!=-1) {
      ammo += amount;
    }
  }

}
