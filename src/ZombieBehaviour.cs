/*
 * Drives one enemy that steps toward a named target each physics tick and hurts the player on
 * contact, with a cooldown. It dies when health reaches zero, at random on each new day, or when
 * it has not moved over four ticks. Dying spawns an explosion and deactivates the object rather
 * than destroying it. OnEnable resets health and lookups, so the object can be enabled again.
 * Kills award score and money and may place the pickup's first child at the body.
 */
using UnityEngine;
using System;

public class ZombieBehaviour : MonoBehaviour {
	private int health;
	public int startHealth = 10;
	public int damage = 2;
	public float attackTime = 1f;
	private bool canAttack = true;

	public float dropChance = 0.05f;
	public GameObject explosionPrefab;
	public float adjustExplosionAngle;

	private GameObject gun;
    public float speed = 5f;
	public float smoothing = 5f;
	public string targetName;
    private GameObject target;
    public float adjustmentAngle;

	/// <summary>
	/// Ring buffer of the last four positions, written by FixedUpdate.
	/// </summary>
	private Vector3[] lastTransform = new Vector3[4];
	private int transformPointer = 0;

	private float deadAngle = 0;

    public void OnEnable() {
		DaylightCycle.OnAddDay += OnSunrise;
		health = startHealth;
		target = GameObject.Find (targetName);
		// Needs an object named Pickup with at least one child, which is the gun dropped on death.
		gun = GameObject.Find ("Pickup").transform.GetChild (0).gameObject;
    }

	public void OnDisable()
	{
		DaylightCycle.OnAddDay -= OnSunrise;
		// A pending re-arm is dropped and done now, so a pooled zombie attacks in its next life.
		CancelInvoke ("SetAttack");
		canAttack = true;
	}
		
	void OnCollisionEnter2D(Collision2D other)
	{
		// canAttack blocks further hits until SetAttack runs attackTime seconds later.
		if (other.gameObject.tag == "Player" && canAttack) {
			other.gameObject.SendMessage ("TakeDamage", damage);
			canAttack = false;
			Invoke ("SetAttack", attackTime);
		}
	}
		
	public void TakeDamage(int damage)
	{
		health -= damage;
		if (health <= 0) {
			GetComponent<AddScore> ().DoSendScore ();
			GetComponent<AddMoney> ().DoSendMoney ();
			// With the default 0.05, about one kill in twenty drops the gun.
			if (UnityEngine.Random.value < dropChance && gun != null) {
				gun.SetActive (true);
				gun.transform.position = transform.position;
			}
			Die ();
		}
	}

	void SetAttack()
	{
		canAttack = true;
	}

	void Die()
	{
		Quaternion quaternion = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z+adjustExplosionAngle);
		Instantiate (explosionPrefab, transform.position, quaternion);
		gameObject.SetActive (false);
	}

	void OnSunrise()
	{
		// Roughly half the zombies alive at sunrise die.
		if (UnityEngine.Random.Range (0f, 1f) > 0.5) {
			Die ();
		}
	}

	void FixedUpdate ()
	{
		if (target != null) {
			transformPointer = (transformPointer + 1) % 4;
			lastTransform [transformPointer] = transform.position;
			if (GetComponent<Rigidbody2D> () != null) {
				// Physics velocity is cleared each tick because movement is written straight to
				// the transform.
				GetComponent<Rigidbody2D> ().velocity = Vector2.zero;
				GetComponent<Rigidbody2D> ().angularVelocity = 0.0f;
			}
		    // Determine if the target is alive
		    if (target.GetComponent<PlayerBehaviour>().health > 0)
		    {
		        // Track hero
		        transform.position = Vector3.MoveTowards(transform.position, target.transform.position, speed * 0.01f);
		        Vector3 direction = target.transform.position - transform.position;
		        direction.Normalize();
		        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
		        Quaternion angleAxis = Quaternion.Euler(new Vector3(0, 0, angle + adjustmentAngle));
		        transform.rotation = Quaternion.Lerp(transform.rotation, angleAxis, Time.deltaTime * smoothing);
		    } else
		    {
		        // Random walk if player is no longer alive
		        deadAngle += UnityEngine.Random.Range(-1f, 1f);
		        // Damping keeps the accumulated turn small, so the walk curves instead of
		        // spinning.
		        deadAngle *= 0.9f;
		        transform.rotation *= Quaternion.Euler(0, 0, deadAngle);
		        // Moves along the zombie's own up axis, in its current facing.
		        transform.position += transform.up * speed * 0.01f;
            }
		    // All four slots being equal means four ticks with no movement, so the zombie is
		    // removed.
		    if (lastTransform [0] == lastTransform [1] && lastTransform [0] == lastTransform [2] && lastTransform [0] == lastTransform [3]) {
				Die ();
			}
		}
	}
}
