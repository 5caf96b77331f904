/*
 * Manages a minigame's intro overlay and its speed and level labels. Awake decides whether to show
 * the intro: skip it on a replay, show it when coming from the title menu, and always skip it when
 * the help setting is off. Ending the intro starts the engine and destroys the overlay. Enabling
 * this component pauses the engine, and disabling it unpauses the engine, clears the title-menu
 * flag and starts the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameHud : MonoBehaviour
{
	public MiniGameEngine engine;
	public ScoreText scoreText;
	public HighscoreText highscoreText;
	public TextMesh speedTextMesh, levelTextMesh;
	public Text speedText, levelText;

	public GameObject introObject;

	public static bool isReplay = false;

	public bool realtimeHighscore = false;

	private float timeForSkip = 0;
	
	private void StartIntro()
	{
		introObject.SetActive(true);
	}
	
	private void EndIntro()
	{
		engine.StartGame();
		if(introObject != null) Destroy(introObject.gameObject);
	}

	private void Awake ()
	{
		// The replay flag is used once and then cleared. The help check comes last, so turning
		// help off overrides the title-menu rule.
		if(isReplay) engine.skipIntro = true;
		isReplay = false;

		if(MiniGameEngine.fromTitleMenu)
		{
			engine.skipIntro = false;
		}
		
		if(!GameSettingMenu.GetHelp())
		{
			engine.skipIntro = true;
		}
		

		if(engine.skipIntro) this.EndIntro();
		else this.StartIntro();
	}

	private void OnEnable()
	{
		MiniGameEngine.isPaused = true;
		this.ChangeLevelText(engine.level);
		this.ChangeSpeedText(engine.speedLevel);
	}

	private void OnDisable()
	{
		MiniGameEngine.isPaused = false; 
		MiniGameEngine.fromTitleMenu = false;
		engine.StartGame();
	}

	private void Update()
	{
		if(!engine.startGame)
		{
			// The first frame records a time one second ahead. Clicks skip the intro only after
			// that second, measured in real time so time scale does not affect it.
			if(timeForSkip == 0) timeForSkip = Time.realtimeSinceStartup+1.0F;
			else if(Input.GetMouseButtonDown(0) && Time.realtimeSinceStartup > timeForSkip) EndIntro();
		}
	}

	public void ChangeSpeedText(float val)
	{
		if(speedText == null) return;
		// The label is one-based: 0 shows "Speed 1x". The cast truncates, so 1.5 shows "Speed 2x".
		val++;
		speedText.text = "Speed " + (int)val + "x";
	}

	public void ChangeLevelText(int val)
	{
		if(levelText == null) return;
		// A level of 0 shows as "Level1", with no space.
		val++;
		levelText.text = "Level" + val;
	}
}
