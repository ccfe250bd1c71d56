/*
 * On touching the Player, stuns it for stunTime and then ignores further contact for attackTime.
 * Disabling resets the cooldown, so a reused enemy can attack at once.
 */
using UnityEngine;

public class StunAttack : MonoBehaviour {
  bool attacking = false;
  public float stunTime = 2;
  public float attackTime = 5;

  void OnCollisionEnter2D(Collision2D other){
    if(other.gameObject.CompareTag("Player") && !attacking){
      other.gameObject.SendMessage("Stun", stunTime);
      attacking = true;
      Invoke("SetAttacking", attackTime);
    }
  }

  void OnDisable() {
    CancelInvoke("SetAttacking");
    attacking = false;
  }
  void SetAttacking() {
    attacking = false;
  }
}
