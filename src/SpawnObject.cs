/*
 * When Spawn is called, instantiates the prefab at this object's position and rotation.
 */
using UnityEngine;

public class SpawnObject : MonoBehaviour {

    public GameObject objectPrefab;

    public void Spawn() {
      Instantiate(objectPrefab, transform.position, transform.rotation);
    }
}
