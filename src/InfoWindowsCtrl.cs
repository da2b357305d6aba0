/*
 * AddInfo keeps a single dialog through the static current field. On first use it builds the
 * object with three Text children; after that it overwrites the open dialog's text, target and
 * method names, so an earlier caller's methods are replaced. Yes and No both end in Close.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Message dialog "InfoWindow": Yes/OK or No closes it and sends the chosen method to the target.</summary>
public class InfoWindowsCtrl : MonoBehaviour
{
    public Text infoText;
    public Text yesText;
    public GameObject noButton;
    public GameObject target;
    public string yesMethod;
    public string noMethod;

    static InfoWindowsCtrl current;

    public static void AddInfo(GameObject target, string info, string yesMethod, bool onlyOk, string noMethod = null)
    {
        if (current == null)
        {
            GameObject obj = new GameObject("InfoWindow");
            current = obj.AddComponent<InfoWindowsCtrl>();
            current.infoText = AddText(obj.transform, "InfoText", string.Empty);
            current.yesText = AddText(obj.transform, "YesText", string.Empty);
            current.noButton = AddText(obj.transform, "NoText", "No").gameObject;
        }
        current.target = target;
        current.yesMethod = yesMethod;
        current.noMethod = noMethod;
        current.infoText.text = info;
        current.yesText.text = onlyOk ? "OK" : "Yes";
        current.noButton.SetActive(!onlyOk);
    }

    public static Text AddText(Transform parent, string name, string text)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent, false);
        Text label = obj.AddComponent<Text>();
        label.text = text;
        return label;
    }

    public void Yes()
    {
        Close(yesMethod);
    }

    public void No()
    {
        Close(noMethod);
    }

    void Close(string method)
    {
        // Clearing current before the message is sent lets the target's handler call AddInfo and
        // get a new dialog rather than the one being destroyed.
        current = null;
        gameObject.SetActive(false);
        Destroy(gameObject);
        // An empty or null method, as with the default noMethod, just closes the dialog.
        if (!string.IsNullOrEmpty(method))
        {
            target.SendMessage(method);
        }
    }
}
