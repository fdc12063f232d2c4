using UnityEngine;

/// <summary>
/// An enemy of a level. It hits the player now and then while the player is within its reach, and
/// dies when its health runs out; the last enemy of the level to die completes the level.
/// </summary>
public class Enemy : MonoBehaviour, IDamagable<DamageObject> {

	public float health = 100;
	public float reach = 2;
	public float hitInterval = 1;
	public DamageObject hitDamage = new DamageObject (10);
	float lastHitTime;
	PlayerCombat player;

	void Start () {
		lastHitTime = Time.time;
		player = FindObjectOfType<PlayerCombat> ();
	}

	void Update () {
		if (player && Time.time >= lastHitTime + hitInterval && Vector3.Distance (player.transform.position, transform.position) <= reach) {
			lastHitTime = Time.time;
			player.Hit (hitDamage);
		}
	}

	public void Hit (DamageObject damageObject) {
		health -= damageObject.damage;
		if (health > 0) {
			return;
		}
		gameObject.SetActive (false);
		if (FindObjectsOfType<Enemy> ().Length == 0 && GameManager.instance) {
			GameManager.instance.OnLevelCompleted ();
		}
	}
}
