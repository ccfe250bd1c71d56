// Stand-in for the Unity engine, not the engine: the player loop, scene loading, plain 2D physics,
// time and input. Engine is the host's side: it registers scene builders, loads a scene and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public static class Engine {
    public static List<GameObject> objects = new List<GameObject>();
    public static List<string> labels = new List<string>();
    internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
    internal static string pendingScene;
    internal static bool unloadPending;
    static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    static bool loading;
    static float fixedTime;

    public static void AddScene(string name, Action build) {
      scenes[name] = build;
    }

    // Disables and drops the current scene, then builds the named one and wakes it, as a scene load does.
    public static void Load(string name) {
      // Only OnDisable runs on the old scene's components; Unity would also call OnDestroy.
      foreach (Component component in objects.SelectMany(o => o.components).Where(c => c.live).ToList()) {
        component.live = false;
        Call(component, "OnDisable");
      }
      objects.Clear();
      invokes.Clear();
      Physics2D.contacts.Clear();
      if (name != null) {
        loading = true;
        scenes[name]();
        loading = false;
        foreach (GameObject o in objects.ToList()) {
          Refresh(o);
        }
      }
    }

    public static void Run(float seconds) {
      // Frames are a fixed 0.02 s of game time, so 0.5 seconds gives 25 frames; Unity's frame
      // length varies.
      for (int frame = 0; frame < Math.Round(seconds / 0.02f); frame++) {
        Frame();
      }
    }

    static void Frame() {
      Time.deltaTime = 0.02f * Time.timeScale;
      Time.time += Time.deltaTime;
      Starts();
      for (fixedTime += Time.deltaTime; Time.timeScale > 0 && fixedTime > Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime) {
        float deltaTime = Time.deltaTime;
        Time.deltaTime = Time.fixedDeltaTime;
        Send("FixedUpdate");
        Physics2D.Step();
        Time.deltaTime = deltaTime;
      }
      Starts();
      Send("Update");
      foreach (var invoke in invokes.Where(i => i.time <= Time.time + 1e-4f).OrderBy(i => i.time).ToList()) {
        if (invokes.Remove(invoke)) {
          Call(invoke.target, invoke.method);
        }
      }
      labels.Clear();
      Send("OnGUI");
      Input.lastMouse = Input.mousePosition;
      if (pendingScene != null || unloadPending) {
        string scene = pendingScene;
        pendingScene = null;
        unloadPending = false;
        Load(scene);
      }
    }

    static void Starts() {
      foreach (Component component in objects.SelectMany(o => o.components).Where(c => c.live && !c.started).ToList()) {
        if (component.live && !component.started) {
          component.started = true;
          Call(component, "Start");
        }
      }
    }

    static void Send(string method) {
      foreach (Component component in objects.SelectMany(o => o.components).Where(c => c.started).ToList()) {
        if (component.live) {
          Call(component, method);
        }
      }
    }

    internal static List<T> Live<T>() {
      return objects.SelectMany(o => o.components).Where(c => c.live).OfType<T>().ToList();
    }

    // Awake when the object first becomes active, OnEnable and OnDisable as the component becomes
    // active and enabled or stops being so; children follow their parent.
    internal static void Refresh(GameObject gameObject) {
      if (loading) {
        return;
      }
      bool active = gameObject.activeInHierarchy;
      foreach (Component component in gameObject.components.ToList()) {
        if (active && !component.awake) {
          component.awake = true;
          Call(component, "Awake");
        }
        bool live = active && (!(component is Behaviour behaviour) || behaviour.isEnabled);
        if (live != component.live) {
          component.live = live;
          Call(component, live ? "OnEnable" : "OnDisable");
        }
      }
      foreach (Transform child in gameObject.transform.children.ToList()) {
        Refresh(child.gameObject);
      }
    }

    // Calls a method by name, private ones included, with the value converted to its parameter type.
    internal static void Call(Component component, string name, object value = null) {
      var key = (component.GetType(), name);
      if (!methods.TryGetValue(key, out MethodInfo method)) {
        methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
      }
      if (method != null) {
        ParameterInfo[] parameters = method.GetParameters();
        if (parameters.Length > 0 && value is IConvertible) {
          value = Convert.ChangeType(value, parameters[0].ParameterType);
        }
        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, parameters.Length == 0 ? null : new[] { value }, null);
      }
    }
  }

  public static class Application {
    public static void LoadLevel(string name) {
      Engine.pendingScene = name;
    }

    /// <summary>
    /// The name is ignored and the whole current scene is dropped at the frame's end, where Unity
    /// unloads only the named scene.
    /// </summary>
    public static void UnloadLevel(string name) {
      Engine.unloadPending = true;
    }
  }

  // Circles only: overlapping colliders meet, and solid ones are pushed apart.
  public static class Physics2D {
    internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
    static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

    public static void IgnoreLayerCollision(int layer1, int layer2) {
      ignored.Add((layer1, layer2));
      ignored.Add((layer2, layer1));
    }

    internal static void Step() {
      foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>()) {
        // Only velocity moves a body here: no gravity and no angularVelocity, both of which Unity
        // applies.
        body.transform.position += (Vector3)body.velocity * Time.fixedDeltaTime;
      }
      List<Collider2D> colliders = Engine.Live<Collider2D>();
      var touching = new HashSet<(Collider2D, Collider2D)>();
      for (int i = 0; i < colliders.Count; i++) {
        for (int j = i + 1; j < colliders.Count; j++) {
          Collider2D a = colliders[i], b = colliders[j];
          Vector3 between = b.transform.position - a.transform.position;
          between.z = 0;
          float overlap = a.radius + b.radius - between.magnitude;
          if (overlap <= 0 || a.gameObject == b.gameObject || ignored.Contains((a.gameObject.layer, b.gameObject.layer))) {
            continue;
          }
          // Pairs meet even when neither side has a Rigidbody2D, such as a spawner trigger and a
          // building; Unity reports no contact unless at least one side has a body.
          touching.Add((a, b));
          Rigidbody2D bodyA = a.GetComponent<Rigidbody2D>(), bodyB = b.GetComponent<Rigidbody2D>();
          if (!a.isTrigger && !b.isTrigger && (bodyA != null || bodyB != null)) {
            between.Normalize();
            Vector3 push = between * (overlap / (bodyA != null && bodyB != null ? 2 : 1));
            if (bodyA != null) {
              a.transform.position -= push;
            }
            if (bodyB != null) {
              b.transform.position += push;
            }
          }
        }
      }
      foreach (var (a, b) in touching.Except(contacts).ToList()) {
        Meet(a, b, "Enter");
      }
      foreach (var (a, b) in contacts.Except(touching).ToList()) {
        // Exit goes only to trigger pairs; Unity also sends OnCollisionExit2D.
        if (a.isTrigger || b.isTrigger) {
          Meet(a, b, "Exit");
        }
      }
      contacts = touching;
    }

    static void Meet(Collider2D a, Collider2D b, string phase) {
      if (a.isTrigger || b.isTrigger) {
        a.SendMessage("OnTrigger" + phase + "2D", b);
        b.SendMessage("OnTrigger" + phase + "2D", a);
      } else {
        a.SendMessage("OnCollision" + phase + "2D", new Collision2D(b.gameObject));
        b.SendMessage("OnCollision" + phase + "2D", new Collision2D(a.gameObject));
      }
    }
  }

  public static class Time {
    public static float timeScale = 1;
    public static float deltaTime;
    public static float fixedDeltaTime = 0.02f;
    public static float time;
  }

  // The host sets the buttons, axes and mouse; the mouse axes are its movement since the last frame.
  public static class Input {
    public static Vector3 mousePosition;
    internal static Vector3 lastMouse;
    static Dictionary<string, float> axes = new Dictionary<string, float>();

    public static void SetAxis(string name, float value) {
      axes[name] = value;
    }

    public static bool GetButton(string name) {
      return GetAxis(name) != 0;
    }

    public static float GetAxis(string name) {
      if (name == "Mouse X") {
        return mousePosition.x - lastMouse.x;
      }
      if (name == "Mouse Y") {
        return mousePosition.y - lastMouse.y;
      }
      return axes.TryGetValue(name, out float value) ? value : 0;
    }
  }

  public static class Screen {
    /// <summary>
    /// A fixed 800 by 600 screen, where Unity reports the window's size.
    /// </summary>
    public static int width => 800;
    public static int height => 600;
  }

  public static class Debug {
    public static void Log(object message) {
      Console.WriteLine(message);
    }
  }
}
