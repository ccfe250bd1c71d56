using UnityEngine;

public class DaylightCycle : MonoBehaviour {
  public float dayLength = 60;
  public float maxIntensity = 8;
  private float time = 0;
  public delegate void AddDay();
  public static event AddDay OnAddDay;

  void OnEnable() {
    ShopUI.OnCloseShop += HandleonCloseShop;
  }

  void OnDisable() {
    ShopUI.OnCloseShop -= HandleonCloseShop;
  }

  void HandleonCloseShop() {
    time = 0;
    GetComponent<Light>().intensity = maxIntensity;
  }

  void Update() {
    // The clock stops at the day's end, so OnAddDay is raised once until the next day starts.
    if (time < dayLength) {
      time += Time.deltaTime;
      // Full light at the start and end of the day, dark at its middle.
      GetComponent<Light>().intensity = maxIntensity * Mathf.Abs(1 - 2 * time / dayLength);
      if (time >= dayLength && OnAddDay != null) {
        OnAddDay();
      }
    }
  }
}
