/*
 * Keeps the HUD totals from static events raised by other classes: health is replaced, score and
 * money are added, and each day's end adds one. Handlers are attached in OnEnable and detached in
 * OnDisable, so a disabled or unloaded HUD stops counting; Update rewrites the text with all four
 * values every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUI : MonoBehaviour {
  public Text text;
  public int day = 0;
  public int score = 0;
  public int money = 0;
  /// <summary>
  /// Stays 0 on screen until the first OnUpdateHealth arrives.
  /// </summary>
  private int health;

  void OnEnable() {
    PlayerBehaviour.OnUpdateHealth += HandleonUpdateHealth;
    AddScore.OnSendScore += HandleonSendScore;
    AddMoney.OnSendMoney += HandleonSendMoney;
    ShopUI.OnSpend += HandleonSpend;
    DaylightCycle.OnAddDay += HandleonAddDay;
  }

  void OnDisable() {
    PlayerBehaviour.OnUpdateHealth -= HandleonUpdateHealth;
    AddScore.OnSendScore -= HandleonSendScore;
    AddMoney.OnSendMoney -= HandleonSendMoney;
    ShopUI.OnSpend -= HandleonSpend;
    DaylightCycle.OnAddDay -= HandleonAddDay;
  }

  void Update() {
    text.text = "Health: " + health + "\nScore: " + score + "\nMoney: $" + money + "\nDay: " + day;
  }

  void HandleonUpdateHealth(int newHealth) {
    health = newHealth;
  }

  void HandleonSendScore(int newScore) {
    score += newScore;
  }

  void HandleonSendMoney(int newMoney) {
    money += newMoney;
  }

  void HandleonSpend(int spent) {
    // Spending arrives as a negative amount.
    money += spent;
  }

  void HandleonAddDay() {
    day++;
  }
}
