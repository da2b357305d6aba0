/*
 * Runs the title screen. It shows the "Cover" tween, mirrors the persisted sound and music volumes
 * into two toggles and opens or closes the settings panel. It also starts either the help scene or
 * the garage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Cover : MonoBehaviour
{
	public Toggle music;
	public Toggle sound;
	bool isSettingOpen;
	#region Init
	void Start ()
	{
		Main.Sington ();
		UITween.ShowTween ("Cover");
		// Only a stored volume of exactly 0 unchecks a toggle; any other value leaves the toggle
		// as set in the scene.
		if (PersistentAudioSettings.MixerVolume == 0f)
			sound.isOn = false;
		if (PersistentAudioSettings.MusicVolume == 0f)
			music.isOn = false;
	}
	#endregion
	#region API
	public void OnSound (bool ison)
	{
		if (ison)
			PersistentAudioSettings.MixerVolume = 1f;
		else
			PersistentAudioSettings.MixerVolume = 0f;
	}
	public void OnMusic (bool ison)
	{
		if (ison)
			PersistentAudioSettings.MusicVolume = 1f;
		else
			PersistentAudioSettings.MusicVolume = 0f;
	}

	public void OnSetting ()
	{
		if (!isSettingOpen) {
			isSettingOpen = true;
			UITween.ShowTween ("Setting");
		} else {
			isSettingOpen = false;
			UITween.HideTween ("Setting");
		}
	}

	public void OnCloseSetting ()
	{
		isSettingOpen = false;
		UITween.HideTween ("Setting");
	}

	public void OnHelp ()
	{
		ChangeScene.StartChange ("Help", 2);
	}

	public void OnPlayer ()
	{
		// The first play goes to Help and sets the "FristTime" key, so later plays load Garage
		// through the Loading scene.
		if (PlayerPrefs.GetInt ("FristTime", 0) == 0) {
			ChangeScene.StartChange ("Help", 2);
			PlayerPrefs.SetInt ("FristTime", 1);
		} else
			Loading.LoadScene ("Garage", "Loading");
	}
	#endregion

}
