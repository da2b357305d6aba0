/*---------------------------------------------------------------
* 功 能：观看视频收取金币无等待时间可直接获得
----------------------------------------------------------------*/
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Reward button with no cooldown: the watch button shows whenever the SDK reports a rewarded ad
/// ready, the no-ad button otherwise, and each completed ad raises OnReward.
/// </summary>
public class WatchADsGetRewardNoWait : SDKComponent
{

    [Header("观看广告的按钮.")]
    public Button watchAdButton;
    [Header("没广告的按钮.")]
    public Button noAdButton;

    //是否有广告
    private bool nowAdState;

    private float keepTime = 0;

    public string keyWord = string.Empty;

    [System.Serializable]
    public class WatchAdEvent : UnityEvent { };
    public WatchAdEvent OnReward = new WatchAdEvent();

    public bool isAnimate = true;

    void Start()
    {

        //观看  // 增加状态的动画
        if (isAnimate)
        {
            watchAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>();
            // The effect is fetched again with GetComponent, so if the button already had one,
            // that existing effect receives the 0.05 value.
            watchAdButton.GetComponent<WatchAdGetRewardButtonEffect>().animteValue = 0.05f;
        }
        // The no-ad button always gets a non-animating effect, whatever isAnimate is set to.
        noAdButton.gameObject.AddComponent<WatchAdGetRewardButtonEffect>().IsAnimate = false;


        watchAdButton.onClick.AddListener(OnWatchVideo);
        nowAdState = SDKManager.Instance().IsRewardAdReady();


        if (nowAdState)
        {
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
    }

    void Update()
    {


        // Availability is polled every frame, so the buttons follow the SDK state after Start,
        // including right after a reward hides the watch button.
        if (SDKManager.Instance().IsRewardAdReady())
        {

            nowAdState = true;
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
            Debug.Log("-----AdState");
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
            Debug.Log("----noAdState");
        }



        // 防止过快处理广告
        if (keepTime > 0)
        {
            // When TimeManager.scale is zero, the countdown uses unscaled frame time instead of
            // scaled frame time.
            if (TimeManager.scale == 0) keepTime -= Time.unscaledDeltaTime;
            else keepTime -= Time.deltaTime;
        }
    }

    //拉广告
    public void OnWatchVideo()
    {
        SDKManager.Instance().WatchRewardAd(this);
    }
    public override void OnRewardAdCompleted()
    {
        // A completion that arrives within 0.5 seconds of the last accepted one is dropped without
        // raising OnReward.
        if (keepTime > 0) return;
        keepTime = 0.5f;
        nowAdState = false;
        watchAdButton.gameObject.SetActive(false);
        noAdButton.gameObject.SetActive(true);

        if (OnReward != null) OnReward.Invoke();
    }
}
