/*
 * Shows one day of a sign-in reward row. Awake gives the item its own non-looping AudioSource for
 * the coin sound and writes the coin amount, or a hidden placeholder, into the money text.
 * ShowAnimate labels the day as today, and one second later PlayGetCoins adds the coins to the
 * user data, switches the item to its claimed look, fires the animator trigger and plays the
 * sound. SetToHasGet and SetToNoGet set the claimed or unclaimed look directly and award nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// //签到活动项
/// </summary>
public class DayItem : MonoBehaviour
{
    public Text day;
    public Text money;
    public Image dayItemBg;
    public Sprite notGetBgSprite;
    public Sprite hasGetBgSprite;
    public Image moneyTextbg;
    public Image image;
    public Image hasImage;
    public int coins = 0;
    public bool hideMoney;
    public Animator showAnimator;

    public string moneyHeadStr = "+ ";
    public Color todayColor = Color.white;
    public Color todayMoneyColor = Color.white;

    public AudioClip sound;

    AudioSource getCoinsAudio;

    private void Awake()
    {
        getCoinsAudio = gameObject.AddComponent<AudioSource>();
        getCoinsAudio.clip = sound;
        getCoinsAudio.loop = false;
        getCoinsAudio.playOnAwake = false;

        // This replaces any Animator set in the inspector with the one on this object, which
        // PlayGetCoins needs for its trigger.
        showAnimator = GetComponent<Animator>();
        money.text = moneyHeadStr+coins;
        if (hideMoney)
        {
            money.text = "????";
        }
    }

    public void ShowAnimate()
    {
        day.text = "TODAY";
        // Invoke finds the method by its string name, so the name must match PlayGetCoins exactly.
        Invoke("PlayGetCoins", 1f);
    }

    void PlayGetCoins()
    {
        day.color = todayColor;
        money.color = todayMoneyColor;
        // Coins are added on every call, so calling ShowAnimate twice credits the amount twice.
        Main.Sington().GetUserData().money += coins;
        UITween.HideTween("playButtonMask");

        money.text = moneyHeadStr + coins;
        image.enabled = false;
        hasImage.enabled = true;
        showAnimator.SetTrigger("GetCoins");
        // The background changes only when all three references are set; otherwise it is left as
        // it is.
        if (dayItemBg != null && notGetBgSprite != null && hasGetBgSprite != null)
        {
            dayItemBg.sprite = hasGetBgSprite;
            dayItemBg.SetNativeSize();
        }
        PlaySound();
    }

    [ContextMenu("SetToHasGet")]
    public void SetToHasGet()
    {
        // A claimed item shows no amount at all.
        money.text = string.Empty;
        image.enabled = false;
        hasImage.enabled = true;
        if (dayItemBg != null && notGetBgSprite != null && hasGetBgSprite != null)
        {
            dayItemBg.sprite = hasGetBgSprite;
            dayItemBg.SetNativeSize();
        }
    }

    [ContextMenu("SetToNoGet")]
    public void SetToNoGet()
    {
        if (dayItemBg != null && notGetBgSprite != null && hasGetBgSprite != null)
        {
            dayItemBg.sprite = notGetBgSprite;
            dayItemBg.SetNativeSize();
        }
    }

    public void PlaySound() {
        getCoinsAudio.Play();
    }
}
