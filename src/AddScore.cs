/*
 * Hands this object's score value to every OnSendScore subscriber when DoSendScore runs.
 */
using UnityEngine;

public class AddScore : MonoBehaviour {
  public int score = 10;
  public delegate void SendScore(int score);
  public static event SendScore OnSendScore;

  public void DoSendScore() {
    if (OnSendScore != null) {
      OnSendScore(score);
    }
  }
}
