/*
 * Shows a head sprite chosen by hair style and color, and redraws it on each shop character event
 * while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHead : MonoBehaviour {

	public Sprite[] sprites;
	public int hairColor;
	public int hairStyle;
	public int hairColors = 6;

    private void OnEnable()
    {
        ShopUI.OnSetChar += HandleonSetChar;
    }

    private void OnDisable()
    {
        ShopUI.OnSetChar -= HandleonSetChar;
    }

    void Start () {
		// Sprites are grouped by style: style 2 and color 3 with six colors give index 2*6+3 = 15.
		GetComponent<Image>().sprite = sprites[hairStyle * (hairColors) + hairColor];
	}

    private void HandleonSetChar(int newHairColor, int newHairStyle, int newBodyColor, int newArmsColor)
    {
        hairColor = newHairColor;
        hairStyle = newHairStyle;
        Start();
    }
}
