/*
 * Keeps four on/off settings in static fields, so game code can read them without a menu instance.
 * Each getter calls LoadSettings, which reads PlayerPrefs once per run. When a menu is present,
 * Start pushes the values into its check buttons, and Update copies any toggle back into the
 * static field and saves it.
 */
using UnityEngine;
 
public class GameSettingMenu : MonoBehaviour {

	public CheckButton buttonMusic;
	public CheckButton buttonSounds;
	public CheckButton buttonPills;
	public CheckButton buttonHelp;
	
	private static bool help=true, pills=true, sounds=true, music = true; 
	
	/// <summary>
	/// A missing key counts as on. A stored value of 0 or less counts as off, so 0 gives false
	/// while 1 or no key gives true.
	/// </summary>
	private static bool GetSettings(string name)
	{
		if(PlayerPrefs.HasKey(name) && PlayerPrefs.GetInt(name) <= 0) return false;
		return true;
	}
	
	private static bool loaded = false;

	public static bool GetHelp(){ LoadSettings(); return help; }
	
	public static bool GetPills(){ LoadSettings();return pills;}
	

	public static bool GetSounds(){ LoadSettings();return sounds;}
	
	
	public static  bool GetMusic(){ LoadSettings();return music;}

	public static void LoadSettings()
	{
		// After the first load, later PlayerPrefs changes are seen only through the static fields
		// that this class updates itself.
		if(GameSettingMenu.loaded) return;
		GameSettingMenu.loaded = true;
		help = GetSettings("Settings_HelpScreen");
		pills = GetSettings("Settings_MiraclePills");
		sounds = GetSettings("Settings_Sounds");
		music = GetSettings("Settings_Music");
	}
	
	public void RestartSettings()
	{
		help = true;
		pills = true;
		sounds = true;
		music = true;
		PlayerPrefs.SetInt("Settings_HelpScreen", 1);
		PlayerPrefs.SetInt("Settings_MiraclePills", 1);
		PlayerPrefs.SetInt("Settings_Sounds", 1);
		PlayerPrefs.SetInt("Settings_Music", 1);
		PlayerPrefs.Save();
		
		// Start pushes the defaults to the buttons. LoadSettings returns early there, so it does
		// not overwrite these values.
		Start();
	}
	
	private void Start()
	{
		GameSettingMenu.LoadSettings();
		
		buttonHelp.Interact(help);
		buttonPills.Interact(pills);
		buttonSounds.Interact(sounds);
		buttonMusic.Interact(music);
	}

	private void Update()
	{
		// Saves a setting only when the button and the static value differ, storing 1 for checked
		// and 0 for unchecked.
		if(help != buttonHelp.isChecked)
		{
			help = buttonHelp.isChecked;
			int h = buttonHelp.isChecked ? 1 : 0;
			PlayerPrefs.SetInt("Settings_HelpScreen", h);
			PlayerPrefs.Save();
		}
		
		if(pills != buttonPills.isChecked)
		{
			pills = buttonPills.isChecked;
			int p = buttonPills.isChecked ? 1 : 0;
			PlayerPrefs.SetInt("Settings_MiraclePills", p);
			PlayerPrefs.Save();
		}
		
		if(sounds != buttonSounds.isChecked)
		{
			sounds = buttonSounds.isChecked;
			int s = buttonSounds.isChecked ? 1 : 0;
			PlayerPrefs.SetInt("Settings_Sounds", s);
			PlayerPrefs.Save();
		}
		
		if(music != buttonMusic.isChecked)
		{
			music = buttonMusic.isChecked;
			int m = buttonMusic.isChecked ? 1 : 0;
			PlayerPrefs.SetInt("Settings_Music", m);
			PlayerPrefs.Save();
		}
	}
 
}
