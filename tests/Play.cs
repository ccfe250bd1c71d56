using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads a scene of the example as the program does, with the input at rest and the mouse above the
/// hero, and runs its first frame.
/// </summary>
public abstract class Play {
  protected static readonly string[] Kinds = { "Zombie(Clone)", "Zombie Fast(Clone)", "Zombie Brawler(Clone)", "Zombie Spitter(Clone)" };
  protected GameObject hero;
  protected ShopUI shop;
  protected GameUI hud;
  protected ShootBullet leftGun, rightGun;

  protected Play() {
    Load(Scenes.Level);
  }

  protected void Load(string scene) {
    Scenes.Register();
    foreach (string axis in new[] { "Fire1", "Fire2", "Horizontal", "Vertical", "AimHorizontal", "AimVertical" }) {
      Input.SetAxis(axis, 0);
    }
    Input.mousePosition = new Vector3(400, 500, 0);
    Random.InitState(1);
    Engine.Load(scene);
    Engine.Run(0.02f);
    hero = GameObject.Find("Hero");
    shop = GameObject.Find("UI").GetComponent<ShopUI>();
    hud = GameObject.Find("HUD").GetComponent<GameUI>();
    leftGun = shop.leftGun.GetComponent<ShootBullet>();
    rightGun = shop.rightGun.GetComponent<ShootBullet>();
  }

  protected static void Send(string name, string method, object value = null) {
    GameObject.Find(name).SendMessage(method, value);
  }

  // The main menu's Play.
  protected static void StartPlaying() {
    Send("UI", "DoCloseShop");
  }

  protected static GameObject Zombie(string kind, float x, float y, float angle = 0) {
    GameObject zombie = PoolManager.current.GetPooledObject(kind);
    zombie.transform.position = new Vector3(x, y, 0);
    zombie.transform.rotation = Quaternion.Euler(0, 0, angle);
    zombie.SetActive(true);
    return zombie;
  }

  protected static GameObject[] Active(string name) {
    return Engine.objects.Where(o => o.name == name && o.activeInHierarchy).ToArray();
  }

  protected static GameObject[] ActiveZombies() {
    return Kinds.SelectMany(Active).ToArray();
  }

  protected static string TextOf(GameObject o) {
    return o.GetComponent<Text>().text;
  }

  protected GameObject DroppedGun() {
    return GameObject.Find("Pickup").transform.GetChild(0).gameObject;
  }
}
