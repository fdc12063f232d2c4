/// <summary>
/// Lets Enemy and PlayerCombat both take hits through one Hit method.
/// </summary>
public interface IDamagable<T> {
	void Hit (T damageObject);
}
