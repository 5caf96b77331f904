/// <summary>
/// Names the three states of a key press: down, up or held.
/// </summary>
public enum KeyPressType
{
	Down,
	Up,
	Held
}
