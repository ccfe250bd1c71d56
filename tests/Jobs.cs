using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the game, played from the level's start.
/// </summary>
public class Jobs : Play {
  [Fact]
  public void Menus_stop_time_and_play_starts_it_the_day_and_the_hud() {
    Assert.True(shop.mainMenu.activeSelf && shop.inMenu);
    // Time scale 0 keeps everything still until play starts. Each Show message below hides the
    // menu it replaces.
    Assert.Equal(0, Time.timeScale);
    Send("UI", "ShowOptions");
    Assert.True(shop.optionsMenu.activeSelf && !shop.mainMenu.activeSelf);
    Send("UI", "ShowControls");
    Assert.True(shop.controlsMenu.activeSelf && !shop.optionsMenu.activeSelf);
    Send("UI", "ShowMainMenu");
    Assert.True(shop.mainMenu.activeSelf && !shop.controlsMenu.activeSelf);
    StartPlaying();
    Assert.False(shop.mainMenu.activeSelf || shop.inMenu);
    Assert.Equal(1, Time.timeScale);
    Engine.Run(15);
    Assert.InRange(GameObject.Find("Daylight").GetComponent<Light>().intensity, 3.9f, 4.1f);
    Assert.StartsWith("Health: 100", TextOf(hud.gameObject));
  }

  [Fact]
  public void The_options_slider_sets_the_volume() {
    Send("UI", "ShowOptions");
    Slider slider = GameObject.Find("Volume").GetComponent<Slider>();
    // The value is set by hand and OnSetVolume is called with the slider, as the slider's change
    // callback would do.
    slider.value = 0.25f;
    shop.OnSetVolume(slider);
    Assert.Equal(0.25f, AudioListener.volume);
  }

  [Fact]
  public void The_look_changes_the_portrait_and_wraps_at_both_ends() {
    Image head = GameObject.Find("Head").GetComponent<Image>();
    // From Hair 10, Next gives 11, a second Next wraps to 6, and Prev from 6 wraps back to 11. Two
    // Prev style steps then reach 17, and one Next gives 5. Body and arm colours wrap between 0
    // and 3.
    Assert.Equal("Hair 10", head.sprite.name);
    Send("UI", "NextHairColor");
    Assert.Equal("Hair 11", head.sprite.name);
    Send("UI", "NextHairColor");
    Assert.Equal("Hair 6", head.sprite.name);
    Send("UI", "PrevHairColor");
    Assert.Equal("Hair 11", head.sprite.name);
    Send("UI", "PrevHairStyle");
    Send("UI", "PrevHairStyle");
    Assert.Equal("Hair 17", head.sprite.name);
    Send("UI", "NextHairStyle");
    Assert.Equal("Hair 5", head.sprite.name);
    Send("UI", "PrevBodyColor");
    Assert.Equal("Body 3", GameObject.Find("Body").GetComponent<Image>().sprite.name);
    Send("UI", "NextBodyColor");
    Assert.Equal("Body 0", GameObject.Find("Body").GetComponent<Image>().sprite.name);
    Send("UI", "PrevArmColor");
    Assert.Equal("Arms 3", GameObject.Find("Arms").GetComponent<Image>().sprite.name);
    Send("UI", "NextArmColor");
    Assert.Equal("Arms 0", GameObject.Find("Arms").GetComponent<Image>().sprite.name);
  }

  [Fact]
  public void The_axes_move_the_hero_and_the_mouse_or_stick_past_its_dead_zone_turn_it() {
    StartPlaying();
    Input.SetAxis("Horizontal", 1);
    Engine.Run(1);
    // One second of full Horizontal input should move the hero about 5 along x.
    Assert.InRange(hero.transform.position.x, 4.9f, 5.1f);
    Input.SetAxis("Horizontal", 0);
    Input.mousePosition = new Vector3(700, 300, 0);
    Engine.Run(2);
    Assert.InRange(hero.transform.up.x, 0.99f, 1);
    // After the mouse turned the hero to face +x, AimVertical -1 turns it to face -y.
    // AimHorizontal 0.4 alone then changes nothing, so 0.4 lies inside the dead zone.
    Input.SetAxis("AimVertical", -1);
    Engine.Run(2);
    Assert.InRange(hero.transform.up.y, -1, -0.99f);
    Input.SetAxis("AimVertical", 0);
    Input.SetAxis("AimHorizontal", 0.4f);
    Engine.Run(2);
    Assert.InRange(hero.transform.up.y, -1, -0.99f);
  }

  [Fact]
  public void Fire1_shoots_pooled_bullets_from_the_left_gun_that_damage_a_zombie() {
    StartPlaying();
    GameObject zombie = Zombie("Zombie", 0, 4);
    Input.SetAxis("Fire1", 1);
    Engine.Run(0.02f);
    // One frame of Fire1 gives exactly one bullet, placed on the left gun's spawn point. Within a
    // second it kills the zombie at (0, 4), for a score of 10.
    GameObject bullet = Assert.Single(Active("Bullet(Clone)"));
    Assert.True(bullet.transform.position == leftGun.bulletSpawn.position);
    Engine.Run(1);
    Assert.False(zombie.activeSelf);
    Assert.Equal(10, hud.score);
    Input.SetAxis("Fire1", 0);
    Input.SetAxis("Fire2", 1);
    Engine.Run(0.02f);
    // Bullets from the left gun may still be flying, so this only asks that one bullet lies near
    // the right gun's spawn point.
    Assert.Contains(Active("Bullet(Clone)"), b => (b.transform.position - rightGun.bulletSpawn.position).magnitude < 0.5f);
  }

  [Fact]
  public void At_night_spawn_requests_bring_four_kinds_of_zombie_in_a_ring_round_the_hero() {
    GameObject.Find("Daylight").GetComponent<DaylightCycle>().dayLength = 8;
    GameObject.Find("Zombie Spawner").GetComponent<SpawnZombieTimer>().spawnTime = 0.1f;
    StartPlaying();
    // A day length of 8 with a spawn time of 0.1 makes requests frequent, yet none are served by
    // 1.9 s. The loop then runs 200 frames of 0.02 s, four seconds in all. Each newly active
    // zombie must appear 5 to 10 units from the hero, and all four Kinds must turn up.
    Engine.Run(1.9f);
    Assert.Empty(ActiveZombies());
    var seen = new HashSet<string>();
    for (int frame = 0; frame < 200; frame++) {
      GameObject[] before = ActiveZombies();
      Engine.Run(0.02f);
      foreach (GameObject zombie in ActiveZombies().Except(before)) {
        seen.Add(zombie.name);
        Assert.InRange((zombie.transform.position - hero.transform.position).magnitude, 5, 10);
      }
    }
    Assert.Equal(Kinds.Length, seen.Count);
  }

  [Fact]
  public void Zombies_hurt_on_contact_once_per_attack_time_brawlers_stun_and_spit_hurts() {
    StartPlaying();
    // Each new contact hurts, but not twice within the attack time.
    GameObject zombie = Zombie("Zombie", 0, 1.1f);
    // Contact at 1.1 units costs 2 health within 0.3 s. Moving the hero back 1.5 under the zombie
    // renews contact, but the next 0.6 s stays at 98. Only the 0.6 s after the second move gives
    // 96.
    Engine.Run(0.3f);
    Assert.Equal(98, hero.GetComponent<PlayerBehaviour>().health);
    hero.transform.position = zombie.transform.position - new Vector3(0, 1.5f, 0);
    Engine.Run(0.6f);
    Assert.Equal(98, hero.GetComponent<PlayerBehaviour>().health);
    hero.transform.position = zombie.transform.position - new Vector3(0, 1.5f, 0);
    Engine.Run(0.6f);
    Assert.Equal(96, hero.GetComponent<PlayerBehaviour>().health);
    zombie.SetActive(false);
    // Put back in the pool within its attack time, a zombie still attacks when reused.
    Assert.Same(zombie, Zombie("Zombie", hero.transform.position.x, hero.transform.position.y + 1.1f));
    Engine.Run(0.3f);
    Assert.Equal(94, hero.GetComponent<PlayerBehaviour>().health);
    zombie.SetActive(false);

    Vector3 start = hero.transform.position;
    GameObject brawler = Zombie("Zombie Brawler", start.x, start.y + 1.1f);
    // A brawler in contact shows Stunned! and pushes the hero more than 0.5 down along y. The
    // label is gone two seconds later, and a reused brawler stuns again.
    Engine.Run(0.5f);
    Assert.Contains("Stunned!", Engine.labels);
    Assert.True(hero.transform.position.y < start.y - 0.5f);
    Engine.Run(2);
    Assert.Empty(Engine.labels);
    brawler.SetActive(false);
    Assert.Same(brawler, Zombie("Zombie Brawler", hero.transform.position.x, hero.transform.position.y + 1.1f));
    Engine.Run(0.5f);
    Assert.Contains("Stunned!", Engine.labels);
    Engine.Run(2);
    brawler.SetActive(false);

    int health = hero.GetComponent<PlayerBehaviour>().health;
    // Turning the spitter 180 degrees about z points its up axis down, toward the hero 4 below.
    // Within 0.6 s it costs exactly 5 health.
    Zombie("Zombie Spitter", hero.transform.position.x, hero.transform.position.y + 4, 180);
    Engine.Run(0.6f);
    Assert.Equal(health - 5, hero.GetComponent<PlayerBehaviour>().health);
  }

  [Fact]
  public void A_killed_zombie_explodes_pays_and_may_drop_the_gun_a_stuck_one_goes_and_they_wander_once_the_hero_is_dead() {
    StartPlaying();
    GameObject zombie = Zombie("Zombie Brawler", 5, 5);
    zombie.GetComponent<ZombieBehaviour>().dropChance = 1;
    int explosions = Active("Explosion(Clone)").Length;
    // A drop chance of 1 makes the drop certain. SendMessage runs TakeDamage at once, so the kill,
    // the one extra explosion and the pickup at (5, 5) are checked without a frame. The HUD text
    // is read only after one frame.
    zombie.SendMessage("TakeDamage", 30);
    Assert.False(zombie.activeSelf);
    Assert.Equal(explosions + 1, Active("Explosion(Clone)").Length);
    Assert.True(DroppedGun().activeSelf && DroppedGun().transform.position == new Vector3(5, 5, 0));
    Engine.Run(0.02f);
    Assert.Contains("Score: 30\nMoney: $15", TextOf(hud.gameObject));

    GameObject stuck = Zombie("Zombie", -5, -5);
    // A zombie with speed 0 is expected to be gone within 0.1 s.
    stuck.GetComponent<ZombieBehaviour>().speed = 0;
    Engine.Run(0.1f);
    Assert.False(stuck.activeSelf);

    GameObject wanderer = Zombie("Zombie Fast", 8, 0);
    // With the hero dead, the fast zombie stays active and leaves its start by more than 0.5
    // within two seconds.
    hero.SendMessage("TakeDamage", 100);
    Engine.Run(2);
    Assert.True(wanderer.activeSelf);
    Assert.True((wanderer.transform.position - new Vector3(8, 0, 0)).magnitude > 0.5f);
  }

  [Fact]
  public void The_dropped_gun_arms_its_slot_until_its_ammo_runs_out() {
    StartPlaying();
    DroppedGun().SetActive(true);
    DroppedGun().transform.position = new Vector3(0, 0.5f, 0);
    // Picking up the gun within 0.1 s arms the left slot with type 1 and 20 rounds. The right slot
    // keeps type 0 with ammo -1.
    Engine.Run(0.1f);
    Assert.False(DroppedGun().activeSelf);
    Assert.Equal((1, 20), (leftGun.type, leftGun.ammo));
    Assert.Equal((0, -1), (rightGun.type, rightGun.ammo));
    Input.SetAxis("Fire1", 1);
    Engine.Run(0.2f);
    Assert.Equal(6, Active("Bullet(Clone)").Length);
    // Once its rounds run out, the left slot falls back to type 0 with ammo -1.
    Engine.Run(3);
    Assert.Equal((0, -1), (leftGun.type, leftGun.ammo));
  }

  [Fact]
  public void A_new_day_counts_kills_about_half_the_zombies_and_opens_the_shop_until_it_closes() {
    GameObject.Find("Daylight").GetComponent<DaylightCycle>().dayLength = 2;
    leftGun.type = 1;
    leftGun.ammo = 5;
    StartPlaying();
    GameObject[] zombies = Enumerable.Range(0, 10).Select(i => Zombie("Zombie", 50 + 2 * i, 50)).ToArray();
    // Ten zombies stand at y 50, x 50 to 68. When the 2-second day turns, "about half" of them
    // surviving is checked as a band of 2 to 8.
    Engine.Run(2.02f);
    Assert.Equal(1, hud.day);
    Assert.InRange(zombies.Count(z => z.activeSelf), 2, 8);
    Assert.True(shop.shopMenu.activeSelf && shop.inMenu);
    Assert.Equal(0, Time.timeScale);
    Assert.Equal("+20 Ammo\n$100", TextOf(shop.shopMenu.transform.Find("Left Ammo").Find("Text").gameObject));
    Assert.False(shop.shopMenu.transform.Find("Right Ammo").gameObject.activeSelf);
    hud.money = 130;
    // With $130, buying for slot 1 gives 5 + 20 = 25 rounds and leaves 130 - 100 = $30.
    Send("UI", "DoBuyAmmo", 1);
    Assert.Equal((25, 30), (leftGun.ammo, hud.money));
    StartPlaying();
    Assert.False(shop.shopMenu.activeSelf);
    // Closing the shop resets daylight to 8, and the next 2.02 s reach day 2.
    Assert.Equal(8, GameObject.Find("Daylight").GetComponent<Light>().intensity);
    Engine.Run(2.02f);
    Assert.Equal(2, hud.day);
  }

  [Fact]
  public void The_hud_shows_health_score_money_and_day() {
    StartPlaying();
    hero.SendMessage("TakeDamage", 10);
    Zombie("Zombie", 5, 5).SendMessage("TakeDamage", 10);
    Engine.Run(0.02f);
    Assert.Equal("Health: 90\nScore: 10\nMoney: $5\nDay: 0", TextOf(hud.gameObject));
  }

  [Fact]
  public void Death_ends_in_a_ring_of_explosions_and_the_game_over_menu_and_restart_loads_afresh() {
    StartPlaying();
    int explosions = Active("Explosion(Clone)").Length;
    // Death is handled at once: 13 explosions, the game over menu, and half-speed time. The
    // summary, the menu's third child, says days for 0 and day for 1.
    hero.SendMessage("TakeDamage", 100);
    Assert.False(hero.activeSelf);
    Assert.Equal(explosions + 13, Active("Explosion(Clone)").Length);
    Assert.True(shop.gameOverMenu.activeSelf);
    Assert.Equal(0.5f, Time.timeScale);
    Transform summary = shop.gameOverMenu.transform.GetChild(2);
    Assert.Equal("You survived 0 days and scored 0 points", TextOf(summary.gameObject));
    hud.day = 1;
    shop.ShowGameOver();
    Assert.Equal("You survived 1 day and scored 0 points", TextOf(summary.gameObject));

    Send("UI", "Restart");
    // Two frames after Restart a different Hero object exists with full health, and the main menu
    // is back.
    Engine.Run(0.04f);
    Assert.NotSame(hero, GameObject.Find("Hero"));
    Assert.Equal(100, GameObject.Find("Hero").GetComponent<PlayerBehaviour>().health);
    Assert.True(GameObject.Find("Main Menu").activeSelf);

    Engine.Load("Reload");
    Engine.Run(0.04f);
    Assert.NotNull(GameObject.Find("Main Menu"));
  }

  [Fact]
  public void The_ground_snaps_to_the_tile_under_the_hero() {
    // The ground moves in steps of 20.48. Here 25 / 20.48 is 1.22 and -11 / 20.48 is -0.54, which
    // gives (20.48, -20.48).
    hero.transform.position = new Vector3(25, -11, 0);
    Engine.Run(0.02f);
    Assert.True(GameObject.Find("Ground").transform.position == new Vector3(20.48f, -20.48f, 0));
  }

  [Fact]
  public void Tiles_take_sprite_turn_mirror_and_collider_from_the_noise_where_they_stand() {
    string Look(GameObject tile) {
      // The type is the sprite name's second word, and it must match the only enabled collider out
      // of the 15.
      int type = int.Parse(tile.GetComponent<SpriteRenderer>().sprite.name.Split(' ')[1]);
      Assert.Equal(new[] { type }, Enumerable.Range(0, 15).Where(i => tile.GetComponent<WorldGeneration>().colliders[i].enabled));
      return type + " " + tile.transform.eulerAngles.z + " " + tile.transform.localScale.x;
    }
    // These are the nine tiles named Tile x y, with x and y from -1 to 1 around the hero.
    GameObject[] tiles = Enumerable.Range(-1, 3).SelectMany(x => Enumerable.Range(-1, 3).Select(y => GameObject.Find("Tile " + x + " " + y))).ToArray();
    Assert.True(tiles.Select(Look).Distinct().Count() > 2);
    Assert.True(tiles.Select(t => t.transform.eulerAngles.z).Distinct().Count() > 1);
    Assert.Equal(2, tiles.Select(t => t.transform.localScale.x).Distinct().Count());
    string east = Look(GameObject.Find("Tile 1 0"));
    // Moving the hero one tile east makes Tile 0 0 look as Tile 1 0 did, so a tile's look follows
    // its world position.
    hero.transform.position = new Vector3(20.48f, 0, 0);
    Engine.Run(0.02f);
    Assert.Equal(east, Look(GameObject.Find("Tile 0 0")));
  }

  [Fact]
  public void Generic_spawners_make_copies_pool_objects_and_zombies_at_their_spawn_point() {
    Load("Spawners");
    StartPlaying();
    // After 2.1 s there is one crate and one zombie, and 2 s later two of each. SpawnZombie then
    // puts a zombie at the spawn point (0, 6) and plays its sound.
    Engine.Run(2.1f);
    Assert.Single(Active("Crate(Clone)"));
    Assert.Single(Active("Zombie(Clone)"));
    Engine.Run(2);
    Assert.Equal(2, Active("Crate(Clone)").Length);
    Assert.Equal(2, Active("Zombie(Clone)").Length);
    Send("Zombie Spawn", "SpawnZombie");
    Assert.Contains(Active("Zombie(Clone)"), z => z.transform.position == new Vector3(0, 6, 0));
    Assert.True(GameObject.Find("Zombie Spawn").GetComponent<AudioSource>().isPlaying);
  }
}
