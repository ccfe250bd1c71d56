/*
 * Builds the game's scenes in code and registers them with Engine under their names, along with
 * the layer pairs that physics must skip. BuildLevel creates every object of the level, wires
 * their components to each other by setting fields, and keeps prefab copies under an inactive
 * holder. BuildSpawners builds the whole level again and adds spawner objects around it. Register
 * must run before Engine.Load, which looks a scene up by name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes built in code, as the Unity scenes would hold them. Sprites are blank placeholders.
/// </summary>
public static class Scenes {
  public const string Level = "Zombie Shooter Level 1";
  /// <summary>
  /// Layers used by IgnoreLayerCollision below; objects made without a layer stay on layer 0.
  /// </summary>
  public const int PlayerLayer = 8, BulletLayer = 9, ZombieLayer = 10, SpawnerLayer = 11, BuildingLayer = 12, SpitLayer = 13;

  public static void Register() {
    // BuildLevel returns its prefab holder, so a lambda drops the result to fit Action.
    Engine.AddScene(Level, () => BuildLevel());
    Engine.AddScene("Reload", () => New("Reload").AddComponent<Reload>());
    Engine.AddScene("Spawners", BuildSpawners);
    // Bullets pass through each other and the hero, and spit through spit and bullets; other pairs
    // still meet, apart from the spawner rules below.
    Physics2D.IgnoreLayerCollision(BulletLayer, BulletLayer);
    Physics2D.IgnoreLayerCollision(BulletLayer, PlayerLayer);
    Physics2D.IgnoreLayerCollision(SpitLayer, SpitLayer);
    Physics2D.IgnoreLayerCollision(SpitLayer, BulletLayer);
    // The spawner's trigger meets only buildings.
    for (int layer = 0; layer < 32; layer++) {
      if (layer != BuildingLayer) {
        Physics2D.IgnoreLayerCollision(SpawnerLayer, layer);
      }
    }
  }

  static GameObject New(string name, GameObject parent = null, float x = 0, float y = 0, int layer = 0) {
    GameObject o = new GameObject(name);
    o.layer = layer;
    // worldPositionStays false keeps x and y local to the parent; a null parent leaves the object
    // at the root.
    o.transform.SetParent(parent?.transform, false);
    o.transform.localPosition = new Vector3(x, y, 0);
    return o;
  }

  static Sprite[] Sprites(string name, int count) {
    Sprite[] sprites = new Sprite[count];
    for (int i = 0; i < count; i++) {
      // Names run from "name 0" to "name count-1", e.g. Hair 0 to Hair 17.
      sprites[i] = new Sprite { name = name + " " + i };
    }
    return sprites;
  }

  static void Look(GameObject o) {
    o.AddComponent<SpriteRenderer>().sprite = Sprites(o.name, 1)[0];
  }

  static Collider2D Circle(GameObject o, float radius, bool trigger = false) {
    // A trigger only reports OnTrigger messages and is never pushed apart from other colliders; a
    // solid one with a Rigidbody2D is.
    Collider2D circle = o.AddComponent<Collider2D>();
    circle.radius = radius;
    circle.isTrigger = trigger;
    return circle;
  }

  static GameObject Zombie(string name, GameObject prefabs, GameObject explosion, float speed, int health, int score, int money) {
    // Zombies sit on the zombie layer under the prefab holder and chase the object named Hero; the
    // Rigidbody2D lets physics push them out of solid colliders, and AddScore and AddMoney carry
    // their score and money values.
    GameObject o = New(name, prefabs, 0, 0, ZombieLayer);
    Look(o);
    ZombieBehaviour zombie = o.AddComponent<ZombieBehaviour>();
    zombie.targetName = "Hero";
    zombie.speed = speed;
    zombie.startHealth = health;
    zombie.explosionPrefab = explosion;
    zombie.adjustmentAngle = -90;
    o.AddComponent<AddScore>().score = score;
    o.AddComponent<AddMoney>().money = money;
    o.AddComponent<Rigidbody2D>();
    Circle(o, 0.5f);
    return o;
  }

  static GameObject Projectile(string name, GameObject prefabs, int layer, float speed, float lifeTime) {
    // Projectiles get no Rigidbody2D: BulletHit2D moves them along transform.up, so a bullet at
    // speed 20 living 1 s covers 20 units.
    GameObject o = New(name, prefabs, 0, 0, layer);
    Look(o);
    BulletHit2D hit = o.AddComponent<BulletHit2D>();
    hit.speed = speed;
    hit.lifeTime = lifeTime;
    Circle(o, 0.1f, true);
    return o;
  }

  static ShootBullet Gun(string name, GameObject hero, float x, int slot, string fireButton, GameObject ui) {
    // The gun sits 0.3 up and x across from the hero, and its bullet spawn 0.5 further along the
    // gun's own up.
    GameObject o = New(name, hero, x, 0.3f);
    ShootBullet gun = o.AddComponent<ShootBullet>();
    gun.slot = slot;
    gun.fireButton = fireButton;
    gun.bulletSpawn = New("Bullet Spawn", o, 0, 0.5f).transform;
    gun.UI = ui;
    o.AddComponent<AudioSource>();
    o.AddComponent<Animator>();
    return gun;
  }

  static GameObject Menu(string name, GameObject ui, params string[] texts) {
    GameObject menu = New(name, ui);
    foreach (string text in texts) {
      // Each entry becomes a child named by its own text, which is how transform.Find("Volume")
      // reaches it below.
      New(text, menu).AddComponent<Text>().text = text;
    }
    return menu;
  }

  static GameObject BuildLevel() {
    // Prefabs sit far off under an inactive holder, so they never run themselves.
    GameObject prefabs = New("Prefabs", null, 1000, 1000);
    prefabs.SetActive(false);
    GameObject explosion = New("Explosion", prefabs);
    Look(explosion);
    explosion.AddComponent<AudioSource>();

    GameObject daylight = New("Daylight");
    Light light = daylight.AddComponent<Light>();
    // Starts at 8, the same as DaylightCycle's default maxIntensity.
    light.intensity = 8;
    daylight.AddComponent<DaylightCycle>();

    GameObject hud = New("HUD");
    GameUI gameUI = hud.AddComponent<GameUI>();
    gameUI.text = hud.AddComponent<Text>();

    GameObject ui = New("UI");
    GameObject hero = New("Hero", null, 0, 0, PlayerLayer);
    // GunPickup reacts only to colliders tagged Player.
    hero.tag = "Player";
    Look(hero);
    PlayerBehaviour player = hero.AddComponent<PlayerBehaviour>();
    player.explosionPrefab = explosion;
    TopDownCharacterController2D controller = hero.AddComponent<TopDownCharacterController2D>();
    // Aims so that transform.up points where the hero aims.
    controller.adjustmentAngle = -90;
    hero.AddComponent<Rigidbody2D>();
    Circle(hero, 0.5f);
    GameObject camera = New("Main Camera", hero);
    // A child of the hero, so the camera moves with it.
    camera.transform.localPosition = new Vector3(0, 0, -10);
    controller.theCamera = camera.AddComponent<Camera>();

    ShopUI shop = ui.AddComponent<ShopUI>();
    shop.gameUI = hud;
    shop.camera = camera;
    // Slot 1 fires on Fire1 and slot 2 on Fire2; a GunPickup keeping its default slot 1 goes to
    // the left gun.
    shop.leftGun = Gun("Left Gun", hero, -0.3f, 1, "Fire1", ui).gameObject;
    shop.rightGun = Gun("Right Gun", hero, 0.3f, 2, "Fire2", ui).gameObject;
    shop.mainMenu = Menu("Main Menu", ui, "Play", "Options", "Controls");
    shop.optionsMenu = Menu("Options", ui, "Volume");
    shop.optionsMenu.transform.Find("Volume").gameObject.AddComponent<Slider>();
    shop.controlsMenu = Menu("Controls", ui, "Move: WASD, aim: mouse, fire: left and right button");
    shop.shopMenu = Menu("Shop", ui, "Buy Health", "Close");
    New("Text", New("Left Ammo", shop.shopMenu)).AddComponent<Text>();
    New("Text", New("Right Ammo", shop.shopMenu)).AddComponent<Text>();
    shop.gameOverMenu = Menu("Game Over", ui, "Game Over", "Restart", "Summary");
    // One entry a gun type: 0 is the default gun, 1 the dropped one.
    shop.ammoAmounts = new int[] { 0, 20 };
    shop.ammoCosts = new int[] { 0, 100 };
    // Six hair colours times three styles give the 18 hair sprites below; body and arms have four
    // each.
    shop.hairColors = 6;
    shop.hairStyles = 3;
    shop.bodyColors = 4;
    shop.armColors = 4;
    GameObject portrait = New("Portrait", shop.mainMenu);
    GameObject head = New("Head", portrait);
    head.AddComponent<Image>();
    UIHead uiHead = head.AddComponent<UIHead>();
    uiHead.sprites = Sprites("Hair", 18);
    // ShopUI starts on hair colour 4, style 1.
    uiHead.hairColor = 4;
    uiHead.hairStyle = 1;
    GameObject body = New("Body", portrait);
    body.AddComponent<Image>();
    body.AddComponent<UIBody>().sprites = Sprites("Body", 4);
    GameObject arms = New("Arms", portrait);
    arms.AddComponent<Image>();
    arms.AddComponent<UIArms>().sprites = Sprites("Arms", 4);

    GameObject spitter = Zombie("Zombie Spitter", prefabs, explosion, 2, 10, 20, 10);
    spitter.AddComponent<ShootSpit>().spitSpawn = New("Spit Spawn", spitter, 0, 0.7f).transform;
    GameObject brawler = Zombie("Zombie Brawler", prefabs, explosion, 2, 30, 30, 15);
    brawler.AddComponent<StunAttack>();
    PoolManager pool = New("Pool Manager").AddComponent<PoolManager>();
    // GetPooledObject finds entries by prefab name, so spawners must ask by names such as
    // "Zombie"; the manager stands outside the inactive holder, so its Start makes the copies.
    pool.pooledObjects = new GameObject[] {
      Projectile("Bullet", prefabs, BulletLayer, 20, 1), Projectile("Spit", prefabs, SpitLayer, 8, 2),
      Zombie("Zombie", prefabs, explosion, 3, 10, 10, 5), Zombie("Zombie Fast", prefabs, explosion, 6, 5, 15, 5), brawler, spitter
    };

    GameObject gun = New("Gun", New("Pickup"));
    // The dropped gun starts inactive under its own Pickup parent.
    gun.SetActive(false);
    Look(gun);
    gun.AddComponent<GunPickup>();
    Circle(gun, 0.5f, true);

    GameObject spawner = New("Zombie Spawner", null, 0, 0, SpawnerLayer);
    SpawnZombie spawnZombie = spawner.AddComponent<SpawnZombie>();
    spawnZombie.objectType = "Zombie";
    spawnZombie.player = hero;
    spawnZombie.daylight = light;
    spawner.AddComponent<SpawnZombieTimer>().spawnTime = 2;
    // A radius 1 trigger on the spawner layer, which meets only buildings.
    Circle(spawner, 1, true);

    GameObject ground = New("Ground");
    Look(ground);
    ground.AddComponent<ScrollGround2D>();
    Sprite[] tiles = Sprites("Tile", 15);
    // A 3 by 3 block of tiles with offsets -1 to 1; each tile gets one disabled building collider
    // per tile sprite, at the same index as that sprite in tiles.
    for (int x = -1; x <= 1; x++) {
      for (int y = -1; y <= 1; y++) {
        GameObject tile = New("Tile " + x + " " + y);
        tile.AddComponent<SpriteRenderer>();
        WorldGeneration generation = tile.AddComponent<WorldGeneration>();
        generation.xOffset = x;
        generation.yOffset = y;
        generation.tiles = tiles;
        generation.collides = true;
        generation.colliders = new Collider2D[tiles.Length];
        for (int i = 0; i < tiles.Length; i++) {
          GameObject building = New("Building " + i, tile, 3, 3, BuildingLayer);
          building.tag = "Building";
          generation.colliders[i] = Circle(building, 2);
          generation.colliders[i].enabled = false;
        }
      }
    }
    // The holder is returned so BuildSpawners can park its crate prefab there too.
    return prefabs;
  }

  static void BuildSpawners() {
    // Builds the whole level first; the crate then lies inactive under the prefab holder for
    // SpawnObject to copy.
    GameObject crate = New("Crate", BuildLevel());
    Look(crate);
    GameObject objectSpawner = New("Object Spawner", null, 3, 0);
    objectSpawner.AddComponent<SpawnObjectTimer>().spawnTime = 2;
    objectSpawner.AddComponent<SpawnObject>().objectPrefab = crate;
    GameObject poolSpawner = New("Pool Spawner", null, -3, 0);
    poolSpawner.AddComponent<SpawnPoolObjectTimer>().spawnTime = 2;
    poolSpawner.AddComponent<SpawnPoolObject>().objectType = "Zombie";
    GameObject zombieSpawn = New("Zombie Spawn");
    SpawnZombies spawnZombies = zombieSpawn.AddComponent<SpawnZombies>();
    spawnZombies.player = GameObject.Find("Hero");
    // The spawn point is 6 units above the Zombie Spawn object.
    spawnZombies.zombieSpawn = New("Spawn Point", zombieSpawn, 0, 6).transform;
    zombieSpawn.AddComponent<AudioSource>();
  }
}
