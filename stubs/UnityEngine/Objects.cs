// Stand-in for the Unity engine, not the engine: objects, components, transforms and Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public class Object {
    public virtual string name { get; set; }

    public static Object Instantiate(Object original) {
      // Unity's Instantiate also accepts a component and copies its whole game object. This stub
      // casts to GameObject, so any other Object throws InvalidCastException.
      Transform transform = ((GameObject)original).transform;
      return Instantiate(original, transform.position, transform.rotation);
    }

    // Each copied component is new; its public fields are copied, arrays too, with references into
    // the copied hierarchy pointed at the copy.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
      var map = new Dictionary<Object, Object>();
      GameObject copy = Copy((GameObject)original, null, map);
      copy.name = original.name + "(Clone)";
      foreach (var pair in map) {
        if (pair.Key is Behaviour behaviour) {
          ((Behaviour)pair.Value).isEnabled = behaviour.isEnabled;
        }
        // Only public instance fields are copied here. Unity also copies private fields marked
        // SerializeField.
        foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
          object value = field.GetValue(pair.Key);
          if (value is Array array) {
            value = array = (Array)array.Clone();
            for (int i = 0; i < array.Length; i++) {
              array.SetValue(Mapped(array.GetValue(i), map), i);
            }
          }
          field.SetValue(pair.Value, Mapped(value, map));
        }
      }
      copy.transform.position = position;
      copy.transform.rotation = rotation;
      Engine.Refresh(copy);
      return copy;
    }

    static object Mapped(object value, Dictionary<Object, Object> map) {
      return value is Object o && map.TryGetValue(o, out Object copy) ? copy : value;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map) {
      GameObject copy = new GameObject(original.name);
      copy.active = original.active;
      copy.transform.SetParent(parent, false);
      map[original] = copy;
      map[original.transform] = copy.transform;
      foreach (Component component in original.components.Skip(1)) {
        Component made = (Component)Activator.CreateInstance(component.GetType());
        made.gameObject = copy;
        copy.components.Add(made);
        map[component] = made;
      }
      foreach (Transform child in original.transform.children) {
        Copy(child.gameObject, copy.transform, map);
      }
      return copy;
    }
  }

  public class GameObject : Object {
    public string tag = "Untagged";
    public int layer;
    internal bool active = true;
    internal List<Component> components = new List<Component>();

    public GameObject(string name) {
      this.name = name;
      AddComponent<Transform>();
      Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) {
      active = value;
      Engine.Refresh(this);
    }

    public T AddComponent<T>() where T : Component, new() {
      T component = new T();
      component.gameObject = this;
      components.Add(component);
      Engine.Refresh(this);
      return component;
    }

    public T GetComponent<T>() where T : Component {
      return components.OfType<T>().FirstOrDefault();
    }

    public bool CompareTag(string tag) {
      return this.tag == tag;
    }

    // Calls the method on each component that has it; inactive objects get no messages.
    public void SendMessage(string methodName, object value = null) {
      if (activeInHierarchy) {
        foreach (Component component in components.ToArray()) {
          Engine.Call(component, methodName, value);
        }
      }
    }

    /// <summary>
    /// Unlike Unity's Find, a name containing a slash is not taken as a path here.
    /// </summary>
    public static GameObject Find(string name) {
      return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }
  }

  public class Component : Object {
    internal bool awake, live, started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() where T : Component {
      return gameObject.GetComponent<T>();
    }

    public bool CompareTag(string tag) {
      return gameObject.CompareTag(tag);
    }

    public void SendMessage(string methodName, object value = null) {
      gameObject.SendMessage(methodName, value);
    }
  }

  public class Behaviour : Component {
    internal bool isEnabled = true;
    public bool enabled { get => isEnabled; set { isEnabled = value; Engine.Refresh(gameObject); } }
  }

  public class MonoBehaviour : Behaviour {
    // Invokes run on scaled time, so they wait while Time.timeScale is 0.
    public void Invoke(string methodName, float time) {
      Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public void CancelInvoke(string methodName) {
      Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }
  }

  public class Transform : Component {
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal List<Transform> children = new List<Transform>();

    public Transform parent { get; private set; }
    public Vector3 up => rotation * new Vector3(0, 1, 0);
    public Vector3 eulerAngles => rotation.eulerAngles;

    public Vector3 position {
      get {
        if (parent == null) {
          return localPosition;
        }
        // Only the parent's own localScale scales the offset. Unity applies the parent's whole
        // world scale, including the scales of grandparents.
        Vector3 scale = parent.localScale;
        return parent.position + parent.rotation * new Vector3(localPosition.x * scale.x, localPosition.y * scale.y, localPosition.z * scale.z);
      }
      set {
        if (parent == null) {
          localPosition = value;
        } else {
          Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position);
          Vector3 scale = parent.localScale;
          localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
        }
      }
    }

    public Quaternion rotation {
      get => parent == null ? localRotation : parent.rotation * localRotation;
      set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public void SetParent(Transform newParent, bool worldPositionStays) {
      Vector3 oldPosition = position;
      Quaternion oldRotation = rotation;
      parent?.children.Remove(this);
      parent = newParent;
      newParent?.children.Add(this);
      if (worldPositionStays) {
        position = oldPosition;
        rotation = oldRotation;
      }
    }

    /// <summary>
    /// Only direct children with exactly this name match here. Unity's Transform.Find also follows
    /// slash-separated paths.
    /// </summary>
    public Transform Find(string name) {
      return children.FirstOrDefault(c => c.name == name);
    }

    public Transform GetChild(int index) {
      return children[index];
    }
  }
}
