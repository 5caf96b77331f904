/*
 * Base for game-over handlers: holds the current game-over state and by default ends the game
 * through the referenced MiniGameEngine; subclasses can override GameOver.
 */
using UnityEngine;

public abstract class EngineGameOver : MonoBehaviour 
{
	public MiniGameEngine miniGameEngine;
	public GameOverState gameOverState;
	
	public GameOverState GetGameOverState()
	{
		return gameOverState;
	}
	
	public void ChangeGameOverState(GameOverState newGameOverState)
	{
		gameOverState = newGameOverState;
	}
	
	public virtual void GameOver() 
	{
		
		miniGameEngine.EndGame();
	}
}
