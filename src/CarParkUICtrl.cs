/*
 * Drives the in-game HUD and the pause, win and fail panels. Each frame it redraws the clock and
 * the speed from CarParkGameRule, and the game rule calls its open, info and bonus methods as
 * events happen.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CarParkUICtrl : MonoBehaviour
{
    public CarParkGameRule gameRule;
    public Text gameTimeText;

    public Text infoText;
    public Text speedText;
    public GameObject pause;
    public GameObject win;
    public GameObject fail;

    public Text goodText;

    public Text starCountText;
    public Text starRatioText;
    public Text starBonusText;

    public Text timeCountText;
    public Text timeRatioText;
    public Text timeBonusText;
    
    public Text goodCountText;
    public Text goodRatioText;
    public Text goodBonusText;
    public Text totalBonus;
    public Button skipButton;
    public Transform controlButtonsRoot;


    public GameObject blackmask;

    public bool isShowFail;

    public GameObject[] ctrls;

    public GameObject[] SocialButtons;

    public Text needTimeText;

    public float speedScale=1.0f;

    // Use this for initialization
    void Start()
    {

        // The black mask is removed half a second after the scene starts.
        Destroy(blackmask, 0.5f);
        FreashCtrl();

    }

    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
        // Cancels a pending ClosePause delay, so reopening within 1 second does not deactivate the
        // panel again.
        DOTween.Kill("ClosePause");
    }

    public void ClosePause()
    {
        FreashCtrl();
        UITween.HideTween("Pause");
        DOVirtual.DelayedCall(1, () => { pause.SetActive(false); }).SetId("ClosePause");
    }

    public void OpenFail()
    {
        // The sound and panel only play while isShowFail is false.
        if (!isShowFail)
        {
            MasterAudio.PlaySound("Fail");
            fail.SetActive(true);
            UITween.ShowTween("Fail");
        }
    }


    public void OpenWin()
    {
            win.SetActive(true);
            UITween.ShowTween("win");
       
    }

	public void FreashCtrl()
	{
		// Hides every control scheme, then shows the one whose index is stored under CtrlType,
		// which defaults to 0.
		for(int i=0;i<ctrls.Length;i++)
		{
			ctrls[i].SetActive(false);
		}

		ctrls[PlayerPrefs.GetInt("CtrlType",0)].SetActive(true);
	}

    public void SetWinInfo(string starCount, string starsRatio, int starsTotalBouns,string timeCount, string timeRatio, int timeTotalBouns, string goodsCount, string goodsRatio, int goodsTotalBouns)
    {
        starCountText.text = starCount;
        starRatioText.text = starsRatio;
        starBonusText.text = "" + starsTotalBouns;

        timeCountText.text = timeCount;
        timeRatioText.text = timeRatio;
        timeBonusText.text = "" +timeTotalBouns;

        goodCountText.text = goodsCount;
        goodRatioText.text = goodsRatio;
        goodBonusText.text = "" +goodsTotalBouns;
    }
    public void setTotalBonus(int _totalBonus)
    {
        totalBonus.text = _totalBonus.ToString();
    }

    void Update()
    {

        FreashTime();
        FreshSpeed();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        UITween.ShowTween("ShowInfo");
    }

    void FreashTime()
    {
        // 125.7 s shows as 02:05; fractions of a second are dropped.
        int min = (int)(gameRule.time / 60f);
        int sec = (int)(gameRule.time - min * 60);
        gameTimeText.text = min.ToString("00") + ":" + sec.ToString("00");

    }

    public void FreshSpeed()
    {
        
        // Rigidbody speed in m/s times 3.6 gives km/h, which is then scaled by speedScale and
        // shown without decimals.
        speedText.text = (gameRule.userCar.Rigidbody.velocity.magnitude * 3.6f*speedScale).ToString("f0");
    }

    public void SetGoodInfo(int current,int total)
    {

        goodText.text = current.ToString() + "/" + total.ToString();
    }

    public bool ToggleSkipButton(bool targetFlg)
    {
        bool result = false;
        if (skipButton!=null)
        {
            skipButton.gameObject.SetActive(targetFlg);
            if (controlButtonsRoot!=null)
            {
                // While the skip button shows, the control buttons are shrunk to zero scale rather
                // than deactivated. The method returns true only when a skip button is assigned.
                controlButtonsRoot.localScale = targetFlg ? Vector3.zero : Vector3.one;
            }
            result = true;
        }

        return result;
    }

    public void FreashNeedTime(float value)
	{
        // Uses the same mm:ss format as the clock.
        int min = (int)(value / 60f);
        int sec = (int)(value - min * 60);
        needTimeText.text = min.ToString("00") + ":" + sec.ToString("00");
    }
}
