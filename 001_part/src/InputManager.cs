/// <summary>
/// Raises the combat input as an event; PlayerCombat listens.
/// </summary>
public class InputManager {

	public delegate void CombatInputHandler (INPUTACTION action);
	public static event CombatInputHandler onCombatInputEvent;

	public static void CombatInputEvent (INPUTACTION action) {
		if (onCombatInputEvent != null) {
			onCombatInputEvent (action);
		}
	}
}
