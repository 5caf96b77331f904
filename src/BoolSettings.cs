/// <summary>
/// The on/off settings, nine in all, from Music to Battery.
/// </summary>
public enum BoolSettings
{
	Music,
	Sound,
	Bread,
	BigNext,
	Position,
	Vibrate,
	Visuals,
	Crowd,
	Battery
}
