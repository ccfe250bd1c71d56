/*
 * Hands this object's money value to every OnSendMoney subscriber when DoSendMoney runs.
 */
using UnityEngine;

public class AddMoney : MonoBehaviour {
  public int money = 5;
  public delegate void SendMoney(int money);
  public static event SendMoney OnSendMoney;

  public void DoSendMoney() {
    if (OnSendMoney != null) {
      OnSendMoney(money);
    }
  }
}
