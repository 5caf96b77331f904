/*
 * Binds one settings control to the GameSettings value chosen by settings. Awake loads the stored
 * value into the toggle, and ChangeSettings plays a confirm sound and writes the toggle back.
 * Visuals is the exception: it ignores the toggle and keeps an integer level in settingsInt that
 * steps on each change.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsBool : MonoBehaviour {

	public Toggle toggle;
	public BoolSettings settings;

	/// <summary>
	/// Used only by Visuals; stays 0 for every other setting.
	/// </summary>
	private int settingsInt = 0;

	public int GetSettingsInt()
	{
		return settingsInt;
	}

	public void Awake()
	{
		switch(settings)
		{
		case BoolSettings.Music:
			toggle.isOn = GameSettings.GetMusic();
			break;
		case BoolSettings.Sound:
			toggle.isOn = GameSettings.GetSound();
			break;
		case BoolSettings.Bread:
			// The Bread setting reads and writes the voice value.
			toggle.isOn = GameSettings.GetVoice();
			break;
		case BoolSettings.BigNext:
			toggle.isOn = GameSettings.GetBigNext();
			break;
		case BoolSettings.Position:
			toggle.isOn = GameSettings.GetPosition();
			break;
		case BoolSettings.Vibrate:
			toggle.isOn = GameSettings.GetVibrate();
			break;
		case BoolSettings.Visuals:
			// Visuals leaves toggle.isOn untouched.
			settingsInt = GameSettings.GetVisuals();
			break;
		case BoolSettings.Crowd:
			toggle.isOn = GameSettings.GetCrowd();
			break;
		case BoolSettings.Battery:
			toggle.isOn = GameSettings.GetBattery();
			break;
		}

	}

	public void ChangeSettings(){
		UIAudioLibrary.PlayConfirm();
		switch (settings)
		{
		case BoolSettings.Music:
			GameSettings.SetMusic(toggle.isOn);
			break;
		case BoolSettings.Sound:
			GameSettings.SetSound(toggle.isOn);
			break;
		case BoolSettings.Bread:
			GameSettings.SetVoice(toggle.isOn);
			break;
		case BoolSettings.BigNext:
			GameSettings.SetBigNext(toggle.isOn);
			break;
		case BoolSettings.Position:
			GameSettings.SetPosition(toggle.isOn);
			// Also raises OrientationChanger's static changed flag after the position setting is
			// saved.
			OrientationChanger.changed = true;
			break;
		case BoolSettings.Vibrate:
			GameSettings.SetVibrate(toggle.isOn);
			break;
		case BoolSettings.Visuals:
			// Cycles 0, 1, 2, 0: from 2 it becomes 3 and wraps to 0. It advances on every call
			// regardless of the toggle state.
			settingsInt++;
			if (settingsInt >= 3)
			{
				settingsInt = 0;
			}
			GameSettings.SetVisuals(settingsInt);
			break;
		case BoolSettings.Crowd:
			GameSettings.SetCrowd(toggle.isOn);
			break;
		case BoolSettings.Battery:
			GameSettings.SetBattery(toggle.isOn);
			break;
		}
	}

}
