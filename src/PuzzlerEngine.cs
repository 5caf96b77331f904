/*
 * Puzzle-mode engine. The static GameType selects the mode; Awake maps it to a CurrentGame key and
 * shows the time limit only in Timed mode. Update waits for startGame, calls StartAndInitGame
 * once, then applies queued speed and level increases only while no combo is running and no popup
 * is visible. In VS mode those increases apply at once. PunishPlayer deals damage and ends the
 * game at zero life, through engineGameOver if one is set and EndGame otherwise.
 */
using UnityEngine;
using UnityEngine.UI;


public class PuzzlerEngine : MiniGameEngine
{
	/// <summary>
	/// A static flag that persists across scene loads. When it is false, Awake forces isComputer to
	/// false.
	/// </summary>
	public static bool VSComputer = false;
	
    /// <summary>
    /// Any value other than None overrides the static GameType in Awake.
    /// </summary>
    public PuzzleGameType gameTypeForce = PuzzleGameType.None;
		
	public PuzzleCanvas puzzleCanvas;
	public PuzzlerEngineVSList puzzlerEngineList;
    public ComboPopupSystem comboPopupSystem;
	public PuzzlerComputerPlayer computerPlayer;

    public FixedCameraSystem cameraSystem;

	int spawnCount;
	
	public bool isComputer;
	public bool ForceIsComputer;
	
	public MissionSystem mapMissionSystem;
	
	public PuzzleTableTileMap puzzleTableTileMap;

    bool isTutorialMission;

    public int currentTutorialId;

    public GameObject tutorialObject;

    //defaults (endless)
    public static PuzzleGameType GameType;
    public GameTimeLimit gameTimeLimit;
	public EngineGameOver engineGameOver;
	
    public FollowMouseScreenUIOnEnable tapEffect;
		
	
	/// <summary>
	/// Sets current to this engine and HighScore to -1.
	/// </summary>
	public PuzzlerEngine()
	{
		current = this;
		HighScore = -1;
	}
	
    /// <summary>
    /// Calls GameSettings.Init first, then returns GameSettings.GetPosition.
    /// </summary>
    public bool IsScreenFlip()
    {
        GameSettings.Init();
		if (GameSettings.GetPosition () == true) {
		   return true;
   		}
	    return false;
    }

    /// <summary>
    /// Deferred requests set by AddSpeed and AddLevel outside VS mode and consumed in Update.
    /// Because they are bools, several requests made before Update applies them collapse into a
    /// single increase.
    /// </summary>
    bool queueAddSpeed;
    bool queueAddLevel;
	/// <summary>
	/// Caps the level at 3, and sets levelEnd to 1 for levels up to 2 and to 2 above. Example:
	/// SetLevel(5) gives level 3 and levelEnd 2.
	/// </summary>
	public void SetLevel (int newLevel)
	{
	
		if (newLevel > 3) {
			newLevel = 3;
		}
		if (newLevel <= 2) {
			levelEnd = 1;
		} else {
			levelEnd = 2;
		}
		level = newLevel;
		hud.ChangeLevelText (level);
	}
	
	public void SetSpeed (float newSpeed)
	{
		speedLevel = newSpeed;
		hud.ChangeSpeedText (speedLevel);
	}
	
	/// <summary>
	/// In VS mode the increase applies at once; otherwise it waits for Update.
	/// </summary>
	public void AddSpeed()
	{
		if (GameType == PuzzleGameType.VS) {
			AddSpeedForce();
			return;
		}
		queueAddSpeed = true;
	}
	
	public void AddLevel()
	{		
		if (GameType == PuzzleGameType.VS) {
			AddLevelForce();
			return;
		}
		queueAddLevel = true;
	}
	
	/// <summary>
	/// Does nothing once the game has ended. Otherwise it clears the queue flag, shows the popup
	/// and raises speed by 1.
	/// </summary>
	public void AddSpeedForce()
	{
		if (HasEnded ()) {
			return;
		}
		queueAddSpeed = false;

        //show a combo system
        comboPopupSystem.ShowSpeedUpPopup();

        SetSpeed(speedLevel + 1);
	}
	
	public void AddLevelForce()
	{
		if (HasEnded ()) {
			return;
		}
		
		queueAddLevel = false;
		//show a combo system
		comboPopupSystem.ShowLevelUpPopup (); 
		
		// Goes through SetLevel's cap, so level stays at 3, but the level-up popup still shows
		// each time.
		SetLevel (level + 1);

		// The moving background is optional.
		if(puzzleCanvas.movingBackgroundLevelSystem != null)
		{
			puzzleCanvas.movingBackgroundLevelSystem.ChangeBackground(level);
		}
	}
	
	public void TurnTutorial()
	{
		isTutorialMission = true;
	}
	
	public bool IsTutorial()
	{
		return isTutorialMission;
	}

    /// <summary>
    /// True once currentTutorialId is 3 or more.
    /// </summary>
    public bool IsTutorialEnd()
    {
        if (currentTutorialId > 2)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Returns false whenever computerPlayer is unset, whatever isComputer holds.
	/// </summary>
	public bool IsComputer()
	{
		if (computerPlayer == null) {
			return false;
		}
		return isComputer;
	}
	
	/// <summary>
	/// Only acts in VS mode. It forwards the attack to puzzlerEngineList, with this engine as the
	/// source.
	/// </summary>
	public void Attack(Vector3 from)
	{
		if (GameType != PuzzleGameType.VS) {
			return;
		}
		if (puzzlerEngineList != null) {		
			puzzlerEngineList.AttackPlayers(this , from);
		}
	}

	public PuzzleGameType GetGameType()
	{
		return GameType;
	}
	
	/// <summary>
	/// Switches Endless to Timed and any other type to Endless, then reloads the scene. The static
	/// GameType survives the reload unless gameTypeForce overrides it.
	/// </summary>
	public void ChangeGameType()
	{
        if (GameType == PuzzleGameType.Endless)
        {
            GameType = PuzzleGameType.Timed;
        } else
        {
            GameType = PuzzleGameType.Endless;
        }

		Application.LoadLevel (Application.loadedLevel);
	}
			
	void Awake()
	{             
		if(!VSComputer)
		{	
			isComputer = false;
		}
		
        if (gameTypeForce != PuzzleGameType.None)
        {
            GameType = gameTypeForce;
        }
		
		// Multi-touch is enabled only in VS mode.
		if (GameType == PuzzleGameType.VS) {
			Input.multiTouchEnabled = true;						
		}else
{
			Input.multiTouchEnabled = false;			
		};
		
        // Each mode sets its CurrentGame key, and only Timed shows gameTimeLimit. A type not
        // listed, such as None, leaves CurrentGame unchanged.
        switch (GameType)
        {
            case PuzzleGameType.Mission: 
			CurrentGame = "WhatBreadMission";
				
        		if (gameTimeLimit != null) {			
							gameTimeLimit.gameObject.SetActive (false);		
						}		
				
				break;  
            case PuzzleGameType.EndlessLift: 
            CurrentGame = "WhatBreadEndlessLift";
			
        		if (gameTimeLimit != null) {			
							gameTimeLimit.gameObject.SetActive (false);		
						}		
						
				break;  
            case PuzzleGameType.Endless: 
            

            CurrentGame = "WhatBreadEndless";
            if (gameTimeLimit != null)
            {
                gameTimeLimit.gameObject.SetActive(false);
            }
            break;            
            
            case PuzzleGameType.Timed:
            CurrentGame = "WhatBreadTimed";
            
            if (gameTimeLimit != null)
            {
                gameTimeLimit.gameObject.SetActive(true);
            }
            break;                  
            
            
            case PuzzleGameType.VS:
            CurrentGame = "WhatBreadVS";
            if (gameTimeLimit != null)
            {
                gameTimeLimit.gameObject.SetActive(false);
            }
            break;            
			
            case PuzzleGameType.Tutorial:
            CurrentGame = "WhatBreadTutorial";
            if (gameTimeLimit != null)
            {
                gameTimeLimit.gameObject.SetActive(false);
            }

            break;                  
			
        }


        Debug.LogError(CurrentGame);

		// Resets the time scale in case a previous screen left it at 0.
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Runs InitGame now unless the player arrived from the title menu without skipIntro. It then
	/// clears fromTitleMenu, refills life and sets initGame, so Update calls this only once.
	/// </summary>
	public void StartAndInitGame()
	{						
		if (!fromTitleMenu || skipIntro) {
			InitGame ();
			isPaused = false;
		}
		fromTitleMenu = false;
		life = maxLife;
		initGame = true;
	}
	
	/// <summary>
	/// Life is capped at maxLife.
	/// </summary>
	public void AddLife()
	{
		if (life >= maxLife) {
			return;
		}
		life++;
	}
	
	/// <summary>
	/// Fills the stack, clears gameEnded and schedules the first spawn one second from now.
	/// </summary>
	public void InitGame()
	{	
		puzzleCanvas.PopulateStack ();
		gameEnded = false;
		nextSpawn = Time.time + 1;		
	}
	
	public override void PunishPlayer()
	{
		if (GameType == PuzzleGameType.VS) {
		
		}
		
		// Damage is ignored after the game has ended.
		if (gameEnded) {
			return;
		}
		DamagePlayer ();
		// At zero life, EndGame runs directly when no engineGameOver is set. In VS mode gameEnded
		// is set first, so later punishments are ignored.
		if (life <= 0) {
			if (engineGameOver == null) {
					EndGame ();
			} else {
				if (GameType == PuzzleGameType.VS) {
					gameEnded = true;
				}
				engineGameOver.GameOver ();									
			}
		}
	}
	
	/// <summary>
	/// Marks the end screen as a win before ending, so EndScreen's OnEnable shows the win panel.
	/// Requires ReviveScreen.current and its endScreen to be set.
	/// </summary>
	public void EndGameWin()
	{
		ReviveScreen.current.endScreen.isWin = true;
		if (engineGameOver == null) {
				EndGame ();
		} else {
			engineGameOver.GameOver ();									
		}
	}
	
	void Update()
	{
		if (!startGame) {
			return;
		}
		
		
		// The first frame after startGame runs the start-up step once.
		if (!initGame) {
			StartAndInitGame ();
		}
		
		//do not allow to add speed/level 
		//while combo is executing
		if(puzzleCanvas.runningCombo > 0 || comboPopupSystem.IsPopupVisible(true,true))
        {
            return;
		}	

		

		
		// When both are queued, speed is applied before level in the same frame.
		if (queueAddSpeed) {
			AddSpeedForce();
		}
		if (queueAddLevel) {
			AddLevelForce();
		}
	}
}
