/*
 * Checks the rules the jobs rest on, using the same freshly loaded level as Jobs. It sets fields
 * directly to make each edge case, then sends a message or runs frames and reads back health,
 * money, ammo, bullets and pooled objects.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: prices, volleys, spawning and the pool.
/// </summary>
public class Rules : Play {
  [Fact]
  public void Health_costs_ten_a_point_is_refused_without_the_money_and_stops_at_max_health() {
    PlayerBehaviour player = hero.GetComponent<PlayerBehaviour>();
    // Health 50 and a 25-point purchase cost 250: $249 is refused, $250 gives 75 and leaves $0.
    // Buying 50 more stops at 100.
    hero.SendMessage("TakeDamage", 50);
    hud.money = 249;
    Send("UI", "DoBuyHealth", 25);
    Assert.Equal((50, 249), (player.health, hud.money));
    hud.money = 250;
    Send("UI", "DoBuyHealth", 25);
    Assert.Equal((75, 0), (player.health, hud.money));
    hud.money = 500;
    Send("UI", "DoBuyHealth", 50);
    Assert.Equal(100, player.health);
  }

  [Fact]
  public void Ammo_is_refused_without_the_money_and_ignored_by_an_unlimited_gun() {
    leftGun.type = 1;
    leftGun.ammo = 5;
    rightGun.type = 1;
    hud.money = 99;
    Send("UI", "DoBuyAmmo", 1);
    // $99 is one short of the $100 price. With $100, buying for slot 2 leaves the right gun's ammo
    // at -1.
    Assert.Equal((5, 99), (leftGun.ammo, hud.money));
    hud.money = 100;
    Send("UI", "DoBuyAmmo", 2);
    Assert.Equal(-1, rightGun.ammo);
  }

  [Fact]
  public void A_volley_spreads_over_the_gun_angle_once_per_fire_time_lives_its_life_time_and_never_fires_in_a_menu() {
    Input.SetAxis("Fire1", 1);
    // While the menu is open, Fire1 gives no bullets.
    Engine.Run(0.2f);
    Assert.Empty(Active("Bullet(Clone)"));
    Input.SetAxis("Fire1", 0);
    StartPlaying();
    GunPickup pickup = DroppedGun().GetComponent<GunPickup>();
    pickup.fireTime = 0.5f;
    pickup.random = 0;
    DroppedGun().SetActive(true);
    DroppedGun().transform.position = new Vector3(0, 0.5f, 0);
    Engine.Run(0.1f);
    Input.SetAxis("Fire1", 1);
    Engine.Run(0.02f);
    // With no random spread, a volley is three bullets at 0, +15 and -15 degrees. Then 0.4 s gives
    // no second volley within the 0.5 s fire time, 0.2 s more gives one, and 1.2 s after release
    // none are left.
    Assert.Equal(new[] { 0.0, 15, 345 }, Active("Bullet(Clone)").Select(b => Math.Round(b.transform.eulerAngles.z)).OrderBy(a => a));
    Engine.Run(0.4f);
    Assert.Equal(3, Active("Bullet(Clone)").Length);
    Engine.Run(0.2f);
    Assert.Equal(6, Active("Bullet(Clone)").Length);
    Input.SetAxis("Fire1", 0);
    Engine.Run(1.2f);
    Assert.Empty(Active("Bullet(Clone)"));
  }

  [Fact]
  public void Spawn_requests_wait_while_the_spawner_stands_in_a_building() {
    GameObject.Find("Daylight").GetComponent<DaylightCycle>().dayLength = 8;
    GameObject.Find("Zombie Spawner").GetComponent<SpawnZombieTimer>().spawnTime = 0.1f;
    // One building round the whole ring, without the tiles' own buildings.
    foreach (WorldGeneration tile in Engine.objects.Select(o => o.GetComponent<WorldGeneration>()).Where(t => t != null)) {
      tile.collides = false;
      Array.ForEach(tile.colliders, c => c.enabled = false);
    }
    // A trigger of radius 50 on the building layer covers the ring. Four seconds pass with no
    // zombie, yet 0.04 s after the building is switched off more than five appear.
    GameObject building = new GameObject("Building");
    building.tag = "Building";
    building.layer = Scenes.BuildingLayer;
    Collider2D walls = building.AddComponent<Collider2D>();
    walls.radius = 50;
    walls.isTrigger = true;
    StartPlaying();
    Engine.Run(4);
    Assert.Empty(ActiveZombies());
    building.SetActive(false);
    Engine.Run(0.04f);
    Assert.True(ActiveZombies().Length > 5);
  }

  [Fact]
  public void The_pool_gives_nothing_when_all_are_in_use_and_it_may_not_grow() {
    PoolManager.current.willGrow = false;
    for (int i = 0; i < PoolManager.current.pooledAmount; i++) {
      Zombie("Zombie Fast", 50, 50 + 2 * i);
    }
    // With all pooledAmount fast zombies active, a pool that may not grow gives null. Once growing
    // is allowed, it gives an inactive object.
    Assert.Null(PoolManager.current.GetPooledObject("Zombie Fast"));
    PoolManager.current.willGrow = true;
    Assert.False(PoolManager.current.GetPooledObject("Zombie Fast").activeSelf);
  }
}
