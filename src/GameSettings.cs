/*
 * Keeps a set of on/off and integer game options in static fields, stored in PlayerPrefs under
 * keys made of "Settings" plus the option name. Every public getter and setter first calls Init,
 * which on its first run reads each option once; later reads come from the cached fields. Setters
 * write to PlayerPrefs and save only when the new value differs from the cached one. A missing key
 * is created with the value 1, so on a fresh install every flag reads true and Visuals and
 * Language read 1.
 */
using UnityEngine;
using System;

public static class GameSettings {
	/// <summary>
	/// Set by Init after the first load and never cleared, so the cached fields are read from
	/// storage only once per run.
	/// </summary>
	static bool Initialized = false;
	static bool Music;
	static bool Sound;
	static bool Bread;
	static bool Voice;
	static bool BigNext;
	static bool Position;
	static bool Vibrate;
	/// <summary>
	/// The 2 is replaced by the stored or default value as soon as Init runs, and every getter runs
	/// Init first.
	/// </summary>
	static int Visuals = 2;
	static bool Crowd;
	static bool Battery;
	static int Language;
	/// <summary>
	/// Used for any missing key; for a bool it reads as true because LoadBool tests for exactly 1.
	/// </summary>
	static int defaultValue = 1;

	private static void Set(ref int variable, String varname, int value)
	{
		Init();
        Debug.Log("Set " + varname + " " + variable + " " + variable + " " + value);

		// Skipping an equal value avoids a PlayerPrefs write and save when nothing changed.
		if (variable == value)
			return;
		variable = value;
		varname = "Settings" + varname;
		Debug.Log("Set " + varname + " " + variable);
		PlayerPrefs.SetInt(varname, value);
		PlayerPrefs.Save();
	}

	private static void Set(ref bool variable, String varname, bool value)
	{
		Init();
		if (variable == value)
			return;
		variable = value;
		varname = "Settings" + varname;
		Debug.Log("Set " + varname + " " + variable);
		// Bools are stored as 1 or 0; for example, SetMusic(false) with Music cached as true
		// writes 0 to SettingsMusic.
		PlayerPrefs.SetInt(varname, value ? 1 : 0);
        Debug.Log(value ? 1 : 0);
		PlayerPrefs.Save();
	}

	public static void Init()
	{
		if (!Initialized)
		{
			Music = LoadBool("Music");
			Sound = LoadBool("Sound");
			Bread = LoadBool("Bread");
			Voice = LoadBool("Voice");
			BigNext = LoadBool("BigNext");
			Position = LoadBool("Position");
			Vibrate = LoadBool("Vibrate");
			Visuals = LoadInt("Visuals");
			Crowd = LoadBool("Crowd");
			Battery = LoadBool("Battery");
			Language = LoadInt("Language");
			Initialized = true;
			// Saves any default keys that LoadInt has just created.
			PlayerPrefs.Save();
		}
	}

	private static bool LoadBool(String variable)
	{
		// Only exactly 1 counts as true; any other stored number, such as 2, reads as false.
		return LoadInt(variable) == 1;
	}

	private static int LoadInt(String variable)
	{
		String varname = "Settings" + variable;
		if (PlayerPrefs.HasKey(varname))
		{
			return PlayerPrefs.GetInt(varname);
		}
		PlayerPrefs.SetInt(varname, defaultValue);
		return defaultValue;
	}

	private static bool GetObj(ref bool obj)
	{
		Init();
		return obj;
	}

	private static int GetObj(ref int obj)
	{
		Init();
		return obj;
	}

	public static bool GetMusic()
	{
		return GetObj(ref Music);
	}

	public static bool GetSound()
	{
		return GetObj(ref Sound);
	}

	public static bool GetBread()
	{
		return GetObj(ref Bread);
	}

	public static bool GetVoice()
	{
		return GetObj(ref Voice);
	}

	public static bool GetBigNext()
	{
		return GetObj(ref BigNext);
	}

	public static bool GetPosition()
	{
		return GetObj(ref Position);
	}

	public static bool GetVibrate()
	{
		return GetObj(ref Vibrate);
	}

	public static int GetVisuals()
	{
		return GetObj(ref Visuals);
	}

	public static bool GetCrowd()
	{
		return GetObj(ref Crowd);
	}

	public static bool GetBattery()
	{
		return GetObj(ref Battery);
	}

	public static int GetLanguage()
	{
		return GetObj(ref Language);
	}

	public static void SetMusic(bool value)
	{
		Set(ref Music, "Music", value);
	}

	public static void SetSound(bool value)
	{
		Set(ref Sound, "Sound", value);
	}

	public static void SetBread(bool value)
	{
		Set(ref Bread, "Bread", value);
	}

	public static void SetVoice(bool value)
	{
		Set(ref Voice, "Voice", value);
	}

	public static void SetBigNext(bool value)
	{
		Set(ref BigNext, "BigNext", value);
	}

	public static void SetPosition(bool value)
	{
		Set(ref Position, "Position", value);
	}

	public static void SetVibrate(bool value)
	{
		Set(ref Vibrate, "Vibrate", value);
	}

	public static void SetVisualsToLowAuto()
	{
		SetVisuals(0);
	}

	public static void SetVisuals(int value)
	{
		Set(ref Visuals, "Visuals", value);
	}

	public static void SetCrowd(bool value)
	{
		Set(ref Crowd, "Crowd", value);
	}

	public static void SetBattery(bool value)
	{
		Set(ref Battery, "Battery", value);
	}

	public static void SetLanguage(int value)
	{
		Set(ref Language, "Language", value);
	}
}
