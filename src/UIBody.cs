/*
 * Shows the body sprite chosen by index and re-runs Start to refresh it whenever the shop
 * broadcasts new character settings. The index must stay within the sprites array.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBody : MonoBehaviour {
  public int bodyColor = 0;
  public Sprite[] sprites;

  void OnEnable() {
    ShopUI.OnSetChar += HandleonSetChar;
  }

  void OnDisable() {
    ShopUI.OnSetChar -= HandleonSetChar;
  }

  void Start() {
    GetComponent<Image>().sprite = sprites[bodyColor];
  }

  void HandleonSetChar(int newHairColor, int newHairStyle, int newBodyColor, int newArmsColor) {
    bodyColor = newBodyColor;
    Start();
  }
}
