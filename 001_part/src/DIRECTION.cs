/// <summary>
/// The integer value is the sign of a horizontal speed.
/// </summary>
public enum DIRECTION {
	Left = -1,
	Right = 1
}
