/// <summary>
/// Carries one hit's damage amount, which Enemy and PlayerCombat subtract from health.
/// </summary>
[System.Serializable]
public class DamageObject {
	public int damage;

	public DamageObject (int damage) {
		this.damage = damage;
	}
}
