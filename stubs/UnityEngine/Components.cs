// Stand-in for the Unity engine, not the engine: the built-in components the game uses, with no
// renderer, sound or window behind them.
namespace UnityEngine {
  public class Camera : Behaviour {
    public float orthographicSize = 5;

    // Orthographic and unturned: the screen's height spans twice orthographicSize.
    public Vector3 ScreenToWorldPoint(Vector3 point) {
      // z passes through unchanged, where Unity reads z as the distance in front of the camera and
      // adds the camera's z.
      float unit = 2 * orthographicSize / Screen.height;
      return new Vector3(transform.position.x + (point.x - Screen.width / 2f) * unit, transform.position.y + (point.y - Screen.height / 2f) * unit, point.z);
    }

    public Vector3 WorldToScreenPoint(Vector3 point) {
      float unit = 2 * orthographicSize / Screen.height;
      return new Vector3((point.x - transform.position.x) / unit + Screen.width / 2f, (point.y - transform.position.y) / unit + Screen.height / 2f, point.z);
    }
  }

  public class Light : Behaviour {
    public float intensity = 1;
  }

  public class Sprite : Object {
  }

  public class SpriteRenderer : Component {
    public Sprite sprite;
  }

  public class AudioSource : Behaviour {
    public bool isPlaying;

    /// <summary>
    /// isPlaying never turns false again here, while in Unity it does once the clip ends.
    /// </summary>
    public void Play() {
      isPlaying = true;
    }
  }

  public static class AudioListener {
    public static float volume = 1;
  }

  public class Animator : Behaviour {
    // No animation runs here.
    public void SetBool(string name, bool value) {
    }
  }

  public class Rigidbody2D : Component {
    public Vector2 velocity;
    public float angularVelocity;
  }

  public class Collider2D : Behaviour {
    public float radius = 0.5f;
    public bool isTrigger;
  }

  public class Collision2D {
    public Collision2D(GameObject gameObject) {
      this.gameObject = gameObject;
    }

    public GameObject gameObject { get; }
  }

  public struct Color {
    public float r, g, b, a;
    public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
  }

  public enum TextAnchor { MiddleCenter }

  public class GUIStyleState {
    public Color textColor;
  }

  public class GUIStyle {
    public TextAnchor alignment;
    public GUIStyleState normal = new GUIStyleState();
  }

  public struct Rect {
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) {
      this.x = x;
      this.y = y;
      this.width = width;
      this.height = height;
    }

    public static Rect MinMaxRect(float xmin, float ymin, float xmax, float ymax) {
      return new Rect(xmin, ymin, xmax - xmin, ymax - ymin);
    }
  }

  public static class GUI {
    // Nothing is drawn: the frame's labels are kept in Engine.labels for the host.
    public static void Box(Rect position, string text, GUIStyle style) {
      Engine.labels.Add(text);
    }
  }
}
