/*
 * Holds the state of a mini game: lives, level, speed, score and high score, plus static flags
 * shared across scenes. MiniGameEngine sets itself as current when constructed and on each score
 * change, and the static high-score helpers compare against that engine. Awake raises level and
 * speed to 1. Start clears the score and end-screen stats. StartAndInitGame refills lives and,
 * unless coming from the title menu without skipIntro, inits and unpauses. PunishPlayer removes a
 * life and calls EndGame at zero, which hands the score to the end screen and shows it.
 */
using UnityEngine;

public class RatingSystem {
    public int currentRating;
    public int highestRating;

    public void SetRating(int rating)
    {
        currentRating = rating;
    }
}

public class ScoreSystem
{
	public int highScore = 0;
	public int currentScore = 0;

	public void AddScore(int points) {
		currentScore += points;
	}

	public void SetScore(int points) {
		currentScore = points;
	}
}

/// <summary>
/// Collects the missions finished in one run for the end screen. The array is created on first add
/// with four slots, and missionFinishedCount indexes the next free slot.
/// </summary>
public class EndScreenStats {
	public MissionSet missionFinished;
	public int missionFinishedCount;
	public ScoreSystem gameoverScore = new ScoreSystem ();

	public void AddFinishedMission(Mission mission) {
		if (missionFinished == null) {
			missionFinished = new MissionSet ();
			missionFinished.mission = new Mission[4];
		}
		missionFinished.mission [missionFinishedCount] = mission;
		missionFinishedCount++;
	}
}

public class MiniGameEngine : MonoBehaviour {
	/// <summary>
	/// Static, so it outlives scene loads. RestartEndScreenScore replaces it with a fresh instance.
	/// </summary>
	public static EndScreenStats endScreenStats = new EndScreenStats();
	public static bool fromTitleMenu = false;

	public static bool isPaused = true;
	public static bool hasPeanut = false;
	public static int CurrentGameId = 0;
    public static string CurrentGame = "undefined";
	public static bool isHighscore = false;
    public static int HighScore = -1;

	public IngameHud hud;
	[HideInInspector]
	public int life = 2;
	public int maxLife = 2;
	public int level = 0;
	public float speedLevel = 0;
	public int difficulty = 0;
	public bool godMode = false;
	public bool skipIntro = false;

	public static MiniGameEngine current;

	public ScoreSystem score = new ScoreSystem();
    public RatingSystem rating = new RatingSystem();

	public int levelEnd = 0;

	public MiniGameEngine() {
		current = this;
	}
	public void RestartEndScreenScore() {
		endScreenStats = new EndScreenStats ();
	}

	public void Start () {
		RestartEndScreenScore ();
		speedLevel = 0;
		SetScore (0);
		GameEntity.Init ();
	}

	public void StartGame() {
		isHighscore = false;
		isPaused = false;
		startGame = true;
		initGame = false;
	}

	public void SetLevel(int newLevel) {
		// Levels 2 and below give levelEnd 1, and level 3 and above give 2.
		if (newLevel <= 2) {
			levelEnd = 1;
		} else {
			levelEnd = 2;
		}

		level = newLevel;
		hud.levelText.text = "Level " + newLevel.ToString();
	}

	public void SetSpeed(float newSpeed) {
		speedLevel = newSpeed;
		hud.speedText.text = "Speed " + ((int)newSpeed).ToString();
	}

	public void AddSpeed() {
		SetSpeed (speedLevel + 1);
	}

	public void AddLevel() {
		SetLevel (level + 1);
	}

	public void EndGame() {
		//EndScreenStats Stuff
		endScreenStats.gameoverScore = score;

		gameEnded = true;
		if (endScreen != null) {
			endScreen.gameObject.SetActive (true);
		}
	}

	public bool HasEnded() {
		return gameEnded;
	}

	public void DamagePlayer() {
		life--;
	}

	public void StartAndInitGame() {
		// Coming from the title menu without skipIntro leaves the game paused and not inited here.
		// The flag is then cleared, so only the first start after the title menu is affected.
		if (!fromTitleMenu || skipIntro) {
			InitGame ();
			isPaused = false;
		}
		fromTitleMenu = false;
		life = maxLife;	
		initGame = true;
	}

	public void AddLife() {
		// Lives never rise above maxLife.
		if (life >= maxLife) {
			return;
		}
		life++;
	}

	public void InitGame() {
		gameEnded = false;
		// nextSpawn is set one second after init.
		nextSpawn = Time.time + 1f;
	}

	public virtual void PunishPlayer() {
        if (godMode) {
            return;
        }

		DamagePlayer();
		// With maxLife 2, the second punishment brings life to 0 and ends the game. godMode skips
		// all of this.
		if ( life <= 0) {
			EndGame();
		}

	}

	public void SetScore(int points) {
		current = this;

		score.SetScore (points);
		hud.scoreText.SetScore (score.currentScore);
		hud.highscoreText.SetScore (GetHighscore());
	}

	public void SetScoreNoAnimation(int points) {
		score.SetScore (points);
		hud.scoreText.SetScoreNoAnimation (score.currentScore);
	}

	public void AddScore(int points) {
		current = this;
		
        score.AddScore(points);
        hud.scoreText.SetScore (score.currentScore);
        hud.highscoreText.SetScore (GetHighscore());
	}

	public void Awake() {
        AddLevel();
        AddSpeed();
	}

    /// <summary>
    /// Reads the value stored under game + "_hiscore". A missing key is written as 0, so it exists
    /// afterwards.
    /// </summary>
    public static int GetHighscoreRaw(string game){
        string id = game + "_hiscore";
        if (PlayerPrefs.HasKey(id))
        {
            return PlayerPrefs.GetInt (id);
        } else {
            PlayerPrefs.SetInt(id, 0);
            return 0;
        }
    }

    public bool gameEnded = false;

    public static int GetHighscore() {
        return GetHighscore(CurrentGame);
    }

    public static int GetHighscore(string game) {
        // HighScore is a static cache, where -1 means not loaded. The game argument is only used
        // for that first load.
        if (HighScore < 0)
        {
            HighScore = GetHighscoreRaw(game);
        }
        CheckHighscore();
        if (HighScore < 0)
        {
            return 0;
        }
        else
        {
            return HighScore;
        }
    }

    private static void CheckHighscore()
    {
        if (current == null)
        {
            return;
        }
        // Only a strictly higher current score replaces it. For example, with HighScore 120 and a
        // score of 150, isHighscore is set, 150 is cached, and 150 is saved under CurrentGame's
        // key.
        if (HighScore >= current.score.currentScore)
        {
            return;
        }

        isHighscore = true;
        HighScore = current.score.currentScore;

        string id = CurrentGame + "_hiscore";
        PlayerPrefs.SetInt(id, HighScore);
    }

	public bool startGame = false;
	public bool initGame = false;
	public EndScreen endScreen;
	public float nextSpawn = 0;

}
