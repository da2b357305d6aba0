/*
 * Help screen. It plays its show tween on enable, and its buttons change scene to Cover or
 * LevelSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpUI : MonoBehaviour {


	void OnEnable()
	{
		UITween.ShowTween ("Help");
	}


	public void OnBack()
	{
		ChangeScene.StartChange("Cover",2f);
	}
	
	public void OnLevel()
	{
		ChangeScene.StartChange("LevelSelect",2f);	
	}
}
