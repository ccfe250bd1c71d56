using UnityEngine;

public class Reload : MonoBehaviour {

	// Use this for initialization
	void Start () {
    // Unloading and then loading the same scene restarts it from scratch.
    Application.UnloadLevel("Zombie Shooter Level 1");
    Application.LoadLevel("Zombie Shooter Level 1");
  }
}
