using UnityEngine;

/// <summary>
/// The player's fighting: on the punch input it fires the carried weapon's projectile, or without a
/// weapon punches an enemy within reach. The enemies' hits lower its health, and at zero the
/// save-me page opens.
/// </summary>
public class PlayerCombat : MonoBehaviour, IDamagable<DamageObject> {

	public float maxHealth = 100;
	public float health = 100;
	public float punchReach = 2;
	public DamageObject punchDamage = new DamageObject (25);
	Weapon currentWeapon;

	void OnEnable () {
		InputManager.onCombatInputEvent += OnCombatInput;
	}

	void OnDisable () {
		InputManager.onCombatInputEvent -= OnCombatInput;
	}

	void OnCombatInput (INPUTACTION action) {
		if (currentWeapon) {
			GameObject projectile = Instantiate (currentWeapon.projectilePrefab);
			projectile.transform.position = transform.position;
			projectile.GetComponent<Projectile> ().SetDamage (currentWeapon.damage);
			return;
		}
		foreach (Enemy enemy in FindObjectsOfType<Enemy> ()) {
			if (Vector3.Distance (enemy.transform.position, transform.position) <= punchReach) {
				enemy.Hit (punchDamage);
				return;
			}
		}
	}

	public Weapon GetCurrentWeapon () {
		return currentWeapon;
	}

	public void OnLoadWeapon (Weapon weapon) {
		currentWeapon = weapon;
		weapon.transform.parent = transform;
		weapon.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Drops the weapon where the player stands.
	/// </summary>
	public void OnDestroyWeapon () {
		currentWeapon.transform.parent = transform.parent;
		currentWeapon = null;
	}

	public void Hit (DamageObject damageObject) {
		health -= damageObject.damage;
		if (health <= 0 && GameManager.instance) {
			GameManager.instance.OnSaveMe ();
		}
	}

	public void GiveLife () {
		health = maxHealth;
	}
}
