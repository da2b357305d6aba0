/*
 * Saves the chosen control scheme (0, 1 or 2) under the PlayerPrefs key "CtrlType" and marks the
 * choice in yess. Every choice posts FreshCtrlType, which each registered CtrlChoose handles by
 * rereading the key and showing the matching controlTypes entry. Show/HideControlButtons
 * notifications scale this object to one or zero. When no scheme has been saved yet, the
 * first-time panel is shown and scheme 0 is chosen.
 */
using UnityEngine;

public class CtrlChoose : MonoBehaviour {
	public GameObject[] yess;
	public GameObject firstSetControlType;
	public GameObject hasSetControlType;

	public int nowChoose;
	public GameObject[] controlTypes;
	void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshCtrlType");
        NotificationCenter.DefaultCenter.AddObserver(this, "ShowControlButtons");
        NotificationCenter.DefaultCenter.AddObserver(this, "HideControlButtons");
        // The default -1 means nothing was ever saved, since the Choose methods only store 0 to 2.
        nowChoose = GetButtonType(-1);
        if (nowChoose == -1)
        {
            ToggleChooseControlType(true);
            Choose1();
        }
        else
        {
            ToggleChooseControlType(false);
            Freash();
        }
	}
    private void ToggleChooseControlType(bool isFirstStartGame)
    {
        Debug.Log("Toggle Choose Control : " + isFirstStartGame);
        if (firstSetControlType != null)
            firstSetControlType.SetActive(isFirstStartGame);
        if (hasSetControlType != null)
            hasSetControlType.SetActive(!isFirstStartGame);
    }
    public static int GetButtonType(int defaultValue)
    {
        return PlayerPrefs.GetInt("CtrlType", defaultValue);
    }
	void Freash(){
		if (yess.Length > 0) {
			for (int i = 0; i < yess.Length; i++) {
				yess [i].SetActive (false);
			}
			// nowChoose indexes yess directly, so yess needs one entry for each stored value.
			yess [nowChoose].SetActive (true);
		}
        // Start registered this object too, so it also receives this post and updates its own
        // controlTypes.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshCtrlType");
	}
	public void Choose1(){
		nowChoose = 0;
		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		Freash ();
	}
	public void Choose2(){
		nowChoose = 1;
		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		Freash ();
	}
	public void Choose3(){
		nowChoose = 2;
		PlayerPrefs.SetInt ("CtrlType", nowChoose);
		Freash ();
	}
	public void FreshCtrlType(NotificationCenter.Notification note){
		// The default here is 0 rather than -1, so a missing key still shows the first control
		// type.
		nowChoose = GetButtonType(0);
		if (controlTypes.Length > 0) {
			for (int i = 0; i < controlTypes.Length; i++) {
				controlTypes [i].SetActive (false);
			}
			controlTypes [nowChoose].SetActive (true);
		}
	}

    public void ShowControlButtons(NotificationCenter.Notification note)
    {
        ToggleControlButtons(true);
    }
    public void HideControlButtons(NotificationCenter.Notification note)
    {
        ToggleControlButtons(false);
    }
    public void ToggleControlButtons(bool targetFlag)
    {
        // Scale zero hides the controls without deactivating the object. Nothing changes when
        // controlTypes is empty.
        if (controlTypes.Length > 0)
        {
            if (targetFlag)
                gameObject.transform.localScale = Vector3.one;
            else
                gameObject.transform.localScale = Vector3.zero;
        }
    }
}
