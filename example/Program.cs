/*
 * Plays the level from standard input: it registers the scene builders, loads the level, then
 * reads one command a line until input ends. Each command advances engine time, sets input, sends
 * a message to a named object or prints a status; unknown verbs and the usual argument errors are
 * reported without stopping.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: loads the level, as Unity's player would, and plays it from typed commands, one a line.
/// </summary>
public static class Program {
  public static void Main() {
    // Invariant culture makes float.Parse and the status formats use a dot, so "0.5" reads the
    // same on every machine.
    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    Scenes.Register();
    Engine.Load(Scenes.Level);
    string line;
    while ((line = Console.ReadLine()) != null) {
      string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
      try {
        if (words.Length > 0 && !Command(words[0], words.Skip(1).ToArray())) {
          Console.WriteLine("cannot read: " + line);
        }
      } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException) {
        // Only these three kinds are reported; any other exception leaves Main and ends the
        // program.
        Console.WriteLine("cannot read: " + line + " (" + e.Message + ")");
      }
    }
  }

  static bool Command(string verb, string[] args) {
    string rest = string.Join(" ", args);
    switch (verb) {
      case "wait":
        // Engine.Run turns seconds into 0.02 s frames, so "wait 1" runs 50 frames.
        Engine.Run(float.Parse(rest));
        return true;
      case "press":
      case "release":
        Input.SetAxis(rest, verb == "press" ? 1 : 0);
        return true;
      case "axis":
        Input.SetAxis(args[0], float.Parse(args[1]));
        return true;
      case "mouse":
        Input.mousePosition = new Vector3(float.Parse(args[0]), float.Parse(args[1]), 0);
        return true;
      case "send":
        // OBJECT METHOD [NUMBER]; the object's name may hold spaces.
        bool number = float.TryParse(args.Last(), out float value);
        // For "send Zombie Spawner TakeDamage 5" the last word parses, so method is 4 - 2 = 2:
        // object "Zombie Spawner", method "TakeDamage", value 5; without a number the value sent
        // is null.
        int method = args.Length - (number ? 2 : 1);
        GameObject.Find(string.Join(" ", args.Take(method))).SendMessage(args[method], number ? value : null);
        return true;
      case "slide":
        // The last word is the value and the words before it name the object; OnSetVolume is then
        // called directly with that slider.
        Slider slider = GameObject.Find(string.Join(" ", args.SkipLast(1))).GetComponent<Slider>();
        slider.value = float.Parse(args.Last());
        GameObject.Find("UI").GetComponent<ShopUI>().OnSetVolume(slider);
        return true;
      case "load":
        // LoadLevel only queues the scene, which is built at the end of the next frame, so a wait
        // must follow before it shows.
        Application.LoadLevel(rest);
        return true;
      case "status":
        // An empty filter matches every active object, since every name contains the empty string.
        Status(rest);
        return true;
    }
    return false;
  }

  static void Status(string text) {
    foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy && o.name.Contains(text))) {
      Vector3 p = o.transform.position;
      string line = string.Format("{0} ({1:0.##}, {2:0.##}) {3:0.#}°", o.name, p.x, p.y, o.transform.eulerAngles.z);
      line += Show(o.GetComponent<Text>(), c => "text \"" + c.text.Replace("\n", " / ") + "\"");
      line += Show(o.GetComponent<SpriteRenderer>(), c => "sprite " + c.sprite?.name);
      line += Show(o.GetComponent<Image>(), c => "image " + c.sprite?.name);
      line += Show(o.GetComponent<Light>(), c => "light " + c.intensity.ToString("0.##"));
      line += Show(o.GetComponent<Slider>(), c => "slider " + c.value);
      line += Show(o.GetComponent<PlayerBehaviour>(), c => "health " + c.health);
      line += Show(o.GetComponent<ShootBullet>(), c => "gun type " + c.type + " ammo " + c.ammo);
      line += Show(o.GetComponent<GameUI>(), c => "day " + c.day + " score " + c.score + " money " + c.money);
      line += Show(o.GetComponent<AudioSource>(), c => c.isPlaying ? "sound played" : "silent");
      line += Show(o.GetComponent<WorldGeneration>(), c => "scale " + c.transform.localScale.x);
      line += Show(o.GetComponent<Collider2D>(), c => c.enabled ? "collider" : "no collider");
      Console.WriteLine(line);
    }
    Console.WriteLine("time {0:0.##} timeScale {1} volume {2} GUI: {3}", Time.time, Time.timeScale, AudioListener.volume, string.Join(", ", Engine.labels));
  }

  static string Show<T>(T component, Func<T, string> text) where T : Component {
    return component == null ? "" : " | " + text(component);
  }
}
