/*
 * Each frame, snaps the ground to the grid cell nearest the object named Hero, so a single tile
 * seems endless.
 */
using UnityEngine;

public class ScrollGround2D : MonoBehaviour {
  public float xSize = 20.48f;
  public float xOffset = 0;
  public float ySize = 20.48f;
  public float yOffset = 0;
  private GameObject target;

  // Use this for initialization
  void Start () {
    target = GameObject.Find("Hero");
  }

  // Update is called once per frame
  void Update () {
    // With Hero at x=31 and xSize 20.48, 31/20.48 rounds to 2, giving (2+xOffset)*20.48.
    float newXpos = (Mathf.Round(target.transform.position.x / xSize) + xOffset) * xSize;
    float newYpos = (Mathf.Round(target.transform.position.y / ySize) + yOffset) * ySize;
    transform.position = new Vector3(newXpos, newYpos, transform.position.z);
  }
}
