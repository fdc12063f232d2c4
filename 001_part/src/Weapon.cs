using UnityEngine;

/// <summary>
/// The weapon lying in the level, which the player takes up to fire its projectile.
/// </summary>
public class Weapon : MonoBehaviour {

	public GameObject projectilePrefab;
	public DamageObject damage = new DamageObject (100);

	void OnTriggerEnter (Collider coll) {
		if (coll.CompareTag ("Player") && GameManager.instance) {
			GameManager.instance.PickUpItemMessage ();
		}
	}
}
