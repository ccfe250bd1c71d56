using UnityEngine;

/// <summary>
/// Empty component; attaching it does nothing, since Start and Update are empty.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
