using UnityEngine;

public class MusicPlayer : MonoBehaviour 
{
	public MusicCondition[] musicConditions;

	//Additional Source
	public static MusicPlayer current;
	public static MusicPlayer transitionPlayer;

	MusicCondition currentCondition = null;

	public int startCondition = 0;
	public bool dontDestroy = false;
	bool lastMusicSettings = true;
	
	public void SetAlertMusic(string text)
	{
		SetAlertMusic(text,true);
	}

	public void SetAlertMusic(string text, bool removeTransition)
	{
		//remove transition's player
		if(removeTransition)
			RemoveTransitionPlayer();
		
		//Search for the music
		MusicCondition music = null;
		foreach(MusicCondition m in musicConditions)
		{
			if(text == m.name)
			{
				music = m;
				break;
			}
		}
		
		//Stop the music loop
		if(text == "Stop Loop")
		{
			this.GetComponent<AudioSource>().loop = false;
			return;
		}
		
		if(text == "Mute")
		{
			this.GetComponent<AudioSource>().Stop();
			return;
		}
			
		if(currentCondition == music)
			return;
		
		currentCondition = music;

		UpdateMusic();
	}
	
	private void UpdateMusic()
	{
		if(currentCondition == null)
			currentCondition = musicConditions[startCondition];
		
		AudioClip audio = currentCondition.audio;
		float delay = currentCondition.delay;
		
		if(audio == null)
			return;
		
		if(audio == GetComponent<AudioSource>().clip)
			return;

		GetComponent<AudioSource>().Stop();

		GetComponent<AudioSource>().clip = audio;

		GetComponent<AudioSource>().Stop();
		
		//Disable the play for now since the user chose mute.
		if(GameSettings.GetMusic() == false)
		{
			GetComponent<AudioSource>().Stop();
			return;
		}
		
		if(currentCondition.nextQueue != string.Empty)
		{
			GetComponent<AudioSource>().loop = false;
		}
		else
		{
			GetComponent<AudioSource>().loop = true;
		}
		
		if(delay > 0)
			GetComponent<AudioSource>().PlayDelayed(delay);
		else
			GetComponent<AudioSource>().Play();
	}
	
	//Destroy instance loaded from transition
	public void RemoveTransitionPlayer()
	{
		if(transitionPlayer != null)
		{
			Destroy(transitionPlayer.gameObject);
			transitionPlayer = null;
		}
	}
	
	void Awake()
	{
		transitionPlayer = null;
		
		//Save the current instance if there is any and then kill the current singleton.
		if(current != null)
		{
			transitionPlayer = current;			
		}

		//If dontDestroy is set to false, then it will be created each time a scene loads
		if(dontDestroy)
		{
			//Destroy any singleton if there is any
			if(current != null)
				Destroy(current.gameObject);
			
			//Make this singleton
			current = this;
			DontDestroyOnLoad(this);
		}
		
		if(transitionPlayer == null)
			CheckIfMusicOn();
		
	}
	
	void CheckIfMusicOn()
	{
		RemoveTransitionPlayer();

		lastMusicSettings = GameSettings.GetMusic();

		if(lastMusicSettings == false)
		{
			return;
		}

		UpdateMusic();
	}

	void CheckForNext()
	{
		//If the source has stopped playing then play the next music
		if(currentCondition != null && currentCondition.nextQueue != string.Empty && GetComponent<AudioSource>().isPlaying == false)
		{
			SetAlertMusic(currentCondition.nextQueue, false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool currentMusicSettings = GameSettings.GetMusic();

		//Check for next music
		CheckForNext();
		
		if(currentMusicSettings == lastMusicSettings)
		{

		return;
		}
		
		GetComponent<AudioSource>().Stop();
		//Only if the user has turned it back on, play again
		if(currentMusicSettings == true)
		{
			UpdateMusic();
			GetComponent<AudioSource>().enabled = true;
			GetComponent<AudioSource>().Play();
		}
	
		lastMusicSettings = currentMusicSettings;
	}
}
