/*
 * AddInfo closes any open dialog and builds a new one holding the target and two method names. Buy
 * closes it and sends buyMethod. Watch hands this component to SDKManager's reward ad, and the
 * OnRewardAdCompleted override then closes the dialog and sends unlockMethod.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Dialog "WatchAdToUnlockItem": buy an item for its price, or unlock it by watching a reward ad.</summary>
public class WatchAdToUnlockItem : SDKComponent
{
    public static string noAdsAvailable = "No video available right now.\nPlease try again later.";

    public Text infoText;
    public Text priceText;
    public GameObject target;
    public string buyMethod;
    public string unlockMethod;

    static WatchAdToUnlockItem current;

    public static void AddInfo(GameObject target, string info, string money, string buyMethod, string unlockMethod)
    {
        Close();
        GameObject obj = new GameObject("WatchAdToUnlockItem");
        current = obj.AddComponent<WatchAdToUnlockItem>();
        current.infoText = InfoWindowsCtrl.AddText(obj.transform, "InfoText", info);
        current.priceText = InfoWindowsCtrl.AddText(obj.transform, "PriceText", money);
        current.target = target;
        current.buyMethod = buyMethod;
        current.unlockMethod = unlockMethod;
    }

    public static void Close()
    {
        if (current != null)
        {
            current.gameObject.SetActive(false);
            Destroy(current.gameObject);
            current = null;
        }
    }

    public void Buy()
    {
        // Close clears current before the message goes out, so the buy handler may open a new
        // dialog.
        Close();
        target.SendMessage(buyMethod);
    }

    public void Watch()
    {
        if (SDKManager.Instance().IsRewardAdReady())
        {
            SDKManager.Instance().WatchRewardAd(this);
        }
        else
        {
            // When no ad is ready, the dialog stays open and the target gets "OnAdNoAvailable"
            // instead.
            target.SendMessage("OnAdNoAvailable");
        }
    }

    public override void OnRewardAdCompleted()
    {
        Close();
        target.SendMessage(unlockMethod);
    }
}
