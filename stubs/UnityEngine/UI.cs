// Stand-in for the Unity engine's UI, not the engine: what the game reads and sets, nothing drawn.
namespace UnityEngine.UI {
  public class Text : Component {
    public string text = "";
  }

  public class Image : Component {
    public Sprite sprite;
  }

  public class Slider : Component {
    public float value = 1;
  }
}
