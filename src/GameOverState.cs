/// <summary>
/// Round outcomes; Null is the default, and Won is an alias of Win.
/// </summary>
public enum GameOverState
{
	Null,
	Win,
	Lose,
	LoseTime,
	Won = Win
}
