using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hud's score, shown as money: SetScore counts the shown value up to the new score, and
/// SetScoreNoAnimation shows it at once. The statics format scores and coin amounts.
/// </summary>
public class ScoreText : MonoBehaviour
{
	public TextMesh textMesh;
	public Text text;

	private int score;
	private float shownScore;
	private bool counting;

	/// <summary>
	/// Money earned per score point.
	/// </summary>
	public static float ActualScorePercent()
	{
		return 0.01f;
	}

	/// <summary>
	/// A score as money: 1234 points is "$12.34".
	/// </summary>
	public static string ScoreConvert(float score)
	{
		return "$" + ScoreConvertFloat(score).ToString("N2");
	}

	/// <summary>
	/// A score's money value.
	/// </summary>
	public static float ScoreConvertFloat(float score)
	{
		return score * ActualScorePercent();
	}

	/// <summary>
	/// A coin amount, rounded, with thousands separators: 1500 is "1,500".
	/// </summary>
	public static string ScoreConvertMoney(float money)
	{
		return money.ToString("N0");
	}

	public void SetScore(int score)
	{
		this.score = score;
		counting = true;
	}

	public void SetScoreNoAnimation(int score)
	{
		this.score = score;
		shownScore = score;
		counting = false;
		Show();
	}

	void Update()
	{
		if (!counting)
		{
			return;
		}
		shownScore = Mathf.Lerp(shownScore, score, Time.unscaledDeltaTime * 8f);
		if (Mathf.Abs(score - shownScore) < 1f)
		{
			shownScore = score;
			counting = false;
		}
		Show();
	}

	void Show()
	{
		string shown = ScoreConvert(shownScore);
		if (textMesh != null)
		{
			textMesh.text = shown;
		}
		if (text != null)
		{
			text.text = shown;
		}
	}
}
