/// <summary>
/// Names the combat inputs InputManager raises; PUNCH is the only one.
/// </summary>
public enum INPUTACTION {
	PUNCH
}
