/*
 * Animates an end-screen score up from zero to a goal while spawning random bread prefabs between
 * two points. Awake takes the goal from MiniGameEngine's end-screen stats, or 9000 when there are
 * none. Update counts up and, while spawning is on, drops one bread every 0.05 seconds, at most 70
 * in all.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndScreenBreadCounter : MonoBehaviour 
{
	public Text scoreText;
	public GameObject[] breadObjects;
	public Transform spawnPointFirst;
	public Transform spawnPointSecond;
	float currentScore;
	float nextSpawn = 1f;
	float nextSpawnReset = 0.05f;
	int spawnLimit = 70;
	int scoreGoal = 1000;
	float lerp = -0.1f;
	float lerpSpeed = 0.15f;
	public bool updateBreadSpawn = true;

	public void SetScore(int score)
	{
		scoreGoal = score;
	}
	
	void Awake () 
	{
		if (MiniGameEngine.endScreenStats != null) {
			scoreGoal = MiniGameEngine.endScreenStats.gameoverScore.currentScore;
		} else {
			scoreGoal = 9000;
		}
		if (scoreText) {
			scoreText.text = currentScore.ToString ();
		}

		nextSpawn = nextSpawnReset;
	}

	void UpdateBreadSpawn()
	{
		nextSpawn -= Time.deltaTime;
		if (nextSpawn < 0)
		{
			// Once the limit is used up, the timer keeps going negative but nothing more spawns.
			if (spawnLimit <= 0)
			{
				return;
			}
			spawnLimit--;
			nextSpawn = nextSpawnReset;
			GameObject bread = Instantiate(breadObjects[Random.Range(0, breadObjects.Length)]);
			// Each bread lands at a random point on the segment between the two spawn points, with
			// a random whole-degree spin from 0 to 359.
			bread.transform.position = Vector3.Lerp(spawnPointFirst.transform.position, spawnPointSecond.transform.position, Random.Range(0f, 1f));
			bread.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
			bread.SetActive(true);
		}
	}

	void Update () 
	{
		if (updateBreadSpawn) {
			UpdateBreadSpawn ();
		}

		// lerp starts at -0.1 and rises 0.3 per second. Mathf.Lerp clamps t below zero, so the
		// count holds at 0 for about a third of a second and reaches the goal after about 3.7
		// seconds.
		lerp += Time.deltaTime*lerpSpeed*2f;
		currentScore = Mathf.Lerp (0f, scoreGoal, lerp);
		if (lerp >= 1)
		{
			currentScore = scoreGoal;
			scoreText.text = ScoreText.ScoreConvert(currentScore);
		}
		else 
			scoreText.text = ScoreText.ScoreConvert(currentScore);
	}
}
