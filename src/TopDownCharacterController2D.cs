/*
 * Moves the player from the movement axes in FixedUpdate and turns it toward the aim direction in
 * Update. The aim comes from a gamepad stick or the mouse, whichever was used last. A Stun message
 * from an enemy replaces input with a fading knockback, freezes turning and shows a label.
 */
using UnityEngine;

public class TopDownCharacterController2D : MonoBehaviour {
  public float speed = 5;
  Rigidbody2D rigidbody2D;
  public float smoothing = 5;
  public Camera theCamera;
  Vector3 difference = new Vector3();
  public float adjustmentAngle;
  public float knockback = 5;
  bool stunned;
  float knockbackSpeed;
  public bool controller;
  // Use this for initialization
  void Start () {
    rigidbody2D = GetComponent<Rigidbody2D>();
  }

  public void Stun (float time) {
    stunned = true;
    knockbackSpeed = knockback;
    Invoke("SetStunned", time);
  }

  void SetStunned () {
    stunned = false;
  }

  void FixedUpdate () {
    float moveHorizontal = Input.GetAxis ("Horizontal");
    float moveVertical = Input.GetAxis ("Vertical");
    if (stunned) {
      // Pushes along the negative local y of the current rotation; at z=0 that is (0,
      // -knockbackSpeed).
      rigidbody2D.velocity = new Vector2(knockbackSpeed * Mathf.Sin(transform.rotation.eulerAngles.z * Mathf.Deg2Rad), knockbackSpeed * (-Mathf.Cos(transform.rotation.eulerAngles.z * Mathf.Deg2Rad)));
      rigidbody2D.angularVelocity = 0;
      // The knockback decays by 10% each physics step, for example 5, 4.5, 4.05.
      knockbackSpeed *= 0.9f;
    } else {
      rigidbody2D.velocity = (new Vector2(moveHorizontal, moveVertical)) * speed;
      rigidbody2D.angularVelocity = 0;
    }
  }

  void Update() {
    Vector3 mouse = theCamera.ScreenToWorldPoint(Input.mousePosition);
    // Moving a stick past 0.5 switches to gamepad aiming, and any mouse motion switches back.
    if(Mathf.Abs(Input.GetAxis("AimHorizontal"))>.5 || Mathf.Abs(Input.GetAxis("AimVertical"))>.5){
      controller = true;
    } else if(Input.GetAxis("Mouse X")!=0 || Input.GetAxis("Mouse Y")!=0){
      controller = false;
    }
    if(controller) {
      // Below a stick magnitude of 0.5 the last direction is kept, so releasing the stick holds
      // the aim.
      if(Mathf.Sqrt(Mathf.Pow(Input.GetAxis("AimHorizontal"),2)+Mathf.Pow(Input.GetAxis("AimVertical"),2)) > 0.5) {
        difference.x = Input.GetAxis("AimHorizontal");
        difference.y = Input.GetAxis("AimVertical");
      }
    } else {
      difference = mouse - transform.position;
    }
    difference.Normalize();
    if(!stunned) {
      float aimAngle = (Mathf.Atan2(difference.y, difference.x) * Mathf.Rad2Deg);
      Quaternion target = Quaternion.Euler(new Vector3(0f, 0f, aimAngle+adjustmentAngle));
      // Lerping by deltaTime*smoothing turns a fraction of the way each frame, easing toward the
      // target.
      transform.rotation = Quaternion.Lerp(transform.rotation, target, Time.deltaTime * smoothing);
    }
  }

  void OnGUI() {
    if (stunned) {
      GUIStyle style = new GUIStyle();
      style.alignment = TextAnchor.MiddleCenter;
      style.normal.textColor = Color.white;
      Vector3 pos = theCamera.WorldToScreenPoint(transform.position);
      GUI.Box(Rect.MinMaxRect(pos.x-200, Screen.height-pos.y-50, pos.x + 200, Screen.height-pos.y+50), "Stunned!", style);
    }
  }
}
