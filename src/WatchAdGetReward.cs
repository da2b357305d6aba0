/*---------------------------------------------------------------
* 功 能：观看视频奖励
*        Button 增加动画效果的功能。 
*        发奖数值需要自己在外部发.
--------------------------------------------------------------*/
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using ExtensityMethodLibrary;

/// <summary>
/// Reward button with a cooldown. After watchTimes completed ads it shows the wait button for
/// waitTime seconds. The count and the cooldown end are kept in PlayerPrefs, so they last across
/// restarts. Listeners on OnReward grant the actual reward.
/// </summary>
public class WatchAdGetReward : SDKComponent
{

    [Header("观看广告的按钮.")]
    public Button watchAdButton;
    [Header("等待广告的按钮.")]
    public Button waitAdButton;
    [Header("没广告的按钮.")]
    public Button noAdButton;
    [Header("剩余时间的文本对象.")]
    public Text text;

    //是否有广告
    private bool nowAdState;

    //是否对广告的观看次数进行量化
    private bool wait;

    /// <summary>
    /// This is the end of the cooldown on the same seconds scale as NowSeconds, not a duration.
    /// </summary>
    private double lastTime;

    private float keepTime = 0;

    [Header("看多少次隔十分钟.")]
    public int watchTimes = 3;

    [Header("隔多少秒.")]
    public float waitTime = 600f;

    /// <summary>
    /// Prefix for every PlayerPrefs key, so instances with the same keyWord share one count and one
    /// cooldown.
    /// </summary>
    public string keyWord = string.Empty;

    [System.Serializable]
    public class WatchAdEvent : UnityEvent { };
    public WatchAdEvent OnReward = new WatchAdEvent();

    public bool autoAddWatchAdButtonEffect = true;
    void Start()
    {
        //增加状态的动画
        if (autoAddWatchAdButtonEffect)
        {
            if (watchAdButton != null)
            {
                watchAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>();
            }
            if (waitAdButton != null)
            {
                waitAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>().IsAnimate = false;
            }
            if (noAdButton != null)
            {
                noAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>().IsAnimate = false;
            }
        }

        watchAdButton.onClick.AddListener(OnWatchVideo);
        noAdButton.onClick.AddListener(OnWatchNoVideo);
        nowAdState = SDKManager.Instance().IsRewardAdReady();

        // CanWatch defaults to 1, so a first run never waits. A stored 0 means a cooldown is
        // pending, and its end is read from LastReTime.
        if (PlayerPrefs.GetInt(keyWord + "CanWatch", 1) == 1)
        {
            wait = false;
        }
        else
        {
            lastTime = double.Parse(PlayerPrefs.GetString(keyWord + "LastReTime"));
            wait = true;
        }
        FreshButtonState();
    }

    static double NowSeconds()
    {
        // This uses the local DateTime.Now, so the remaining time follows the device clock.
        return (DateTime.Now - new DateTime(2000, 1, 1)).TotalSeconds;
    }

    void Update()
    {
        nowAdState = SDKManager.Instance().IsRewardAdReady();
        if (wait)
        {
            double nowTime = NowSeconds();
            // For example, if 125.7 seconds are left, minute is 2 and second is (int)5.7 = 5,
            // which shows "02:05".
            float leftTime = (float)(lastTime - nowTime);

            int minute = (int)(leftTime / 60);
            int second = (int)(leftTime - minute * 60);

            if (text != null)
            {
                text.text = minute.ToString("00") + ":" + second.ToString("00");
            }
            // Saving CanWatch as 1 here means a restart after the cooldown does not wait again.
            if (leftTime <= 0)
            {
                wait = false;
                PlayerPrefs.SetInt(keyWord + "CanWatch", 1);
            }
        }
        FreshButtonState();

        // 防止过快处理广告
        if (keepTime > 0)
        {
            keepTime -= Time.unscaledDeltaTime;
        }
    }

    [ContextMenu("FreshButtonState")]
    void FreshButtonState()
    {
        // Wait takes priority: while it is true, both the watch and no-ad buttons are hidden
        // whatever the ad state is.
        ToggleButton(watchAdButton, nowAdState && !wait);
        ToggleButton(noAdButton, !nowAdState && !wait);
        ToggleButton(waitAdButton, wait);
    }

    public void ToggleButton(Button target, bool flag)
    {
        // Null buttons are skipped, and SetActive is called only when the state actually changes.
        if (target != null && target.gameObject.activeSelf != flag)
        {
            target.gameObject.SetActive(flag);
        }
    }

    //没有视频
    public void OnWatchNoVideo()
    {
        // Closes WatchAdToUnlockItem and shows its no-ads message as an info window on this
        // object.
        WatchAdToUnlockItem.Close();
        //提示
        InfoWindowsCtrl.AddInfo(gameObject, WatchAdToUnlockItem.noAdsAvailable, string.Empty, true, string.Empty);
    }
    //拉广告
    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }
    public override void OnRewardAdCompleted()
    {
        Debug.Log(gameObject.name + "OnRewardAdCompleted");
        if (keepTime > 0) return;
        keepTime = 0.5f;

        // LastReTime is written on every completion, but it is used only after the count reaches
        // watchTimes and wait becomes true.
        PlayerPrefs.SetString(keyWord + "LastReTime", (NowSeconds() + waitTime).ToString());
        PlayerPrefs.SetInt(keyWord + "CanWatchTimes", PlayerPrefs.GetInt(keyWord + "CanWatchTimes", 0) + 1);
        // With watchTimes 3, completions one and two leave wait false. The third sets CanWatch to
        // 0, resets the count to 0 and starts the cooldown.
        if (PlayerPrefs.GetInt(keyWord + "CanWatchTimes", 0) >= watchTimes)
        {
            PlayerPrefs.SetInt(keyWord + "CanWatch", 0);
            PlayerPrefs.SetInt(keyWord + "CanWatchTimes", 0);
            wait = true;
        }
        else
        {
            wait = false;
        }
        nowAdState = SDKManager.Instance().IsRewardAdReady();

        // lastTime is reloaded from the string just saved, so Update counts down to the new
        // cooldown end.
        lastTime = double.Parse(PlayerPrefs.GetString(keyWord + "LastReTime"));
        FreshButtonState();
        if (OnReward != null) OnReward.Invoke();
    }
}
