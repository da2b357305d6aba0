/*
 * Shows the user's money in a UI text, optionally with digit grouping. The text refreshes on a
 * half-second timer and whenever a "FreashCoins" notification is posted. In one named scene the
 * add button is switched off and the background uses another sprite. OnShop opens a pop-up shop
 * window and hides the social and add buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour
{
	public Text  text;
	public Button addButton;
	public Image addButtonImage;
	public Image bg;
	public bool separatedNumber = true;
	public Sprite normalSprite;
	public Sprite disableAddButtonSprite;
	public string disableAddButtonSceneName = "Shop";
	public GameObject SocialButtons;
	public GameObject popShop;
#region Init
	void Start ()
	{
		// In the scene named by disableAddButtonSceneName ("Shop" by default), the button and its
		// image are disabled and the background gets the disabled sprite. Everywhere else they are
		// re-enabled with the normal sprite.
		if (addButton != null && Application.loadedLevelName == disableAddButtonSceneName) {
			addButton.enabled = false;
			bg.sprite = disableAddButtonSprite;
			if (addButtonImage != null)
				addButtonImage.enabled = false;
		} else {
			if (addButton != null)
				addButton.enabled = true;
			if (addButtonImage != null)
				addButtonImage.enabled = true;
			bg.sprite = normalSprite;
		}
		// The first refresh runs 0.01 s after Start and then every 0.5 s. The observer
		// registration also refreshes on demand.
		InvokeRepeating ("FreashCoins", 0.01f, 0.5f);
		NotificationCenter.DefaultCenter.AddObserver (this, "FreashCoins");
	}
#endregion
#region Freash
	[ContextMenu("FreashCoins")]
	void FreashCoins ()
	{
		text.text = string.Empty + Main.Sington ().GetUserData ().money;
		if (separatedNumber) {
			text.text = ToSeparatedNumber (text.text);
		}
	}
#endregion
#region API
	void Update ()
	{

	}
	public void OnShop ()
	{
		SocialButtons.SetActive (false);
		addButton.gameObject.SetActive (false);
		// The window is loaded from Resources once and reused after that. Later calls only
		// reactivate it, and sorting order 4 draws its canvas above lower-ordered canvases.
		if (popShop == null) {
			popShop = (GameObject)Instantiate (Resources.Load ("PopShopWin/PopShopWindow"));
			popShop.transform.GetComponent<Canvas> ().sortingOrder = 4;
		} else
			popShop.SetActive (true);

	}
	/// <summary>
	/// Groups the digits before the decimal point, e.g. "1234567" gives "1,234,567".
	/// </summary>
	/// <param name="targetString">Target string.</param>
	/// <param name="targetSeparatedCount">Target separated count.</param>
	/// <param name="targetSeparatedString">Target separated string.</param>
	public static string ToSeparatedNumber (string targetString, int targetSeparatedCount = 3, string targetSeparatedString = ",")
	{
		string resultString = targetString;
		int digitCount = 0;
		int pointLength = targetString.LastIndexOf (".");
		if (pointLength == -1)
			pointLength = targetString.Length;
		// The loop walks the integer digits right to left and inserts the separator before every
		// third digit, except at index 0. For example, "12345.678" gives pointLength 5; the count
		// reaches 3 at i=2, producing "12,345.678". Inserting at lower indices never shifts
		// positions still to be visited.
		for (int i = pointLength - 1; i >= 0; i--) {
			digitCount++;
			if (digitCount % targetSeparatedCount == 0 && digitCount != 0 && i != 0) {  
				Debug.Log ("temp : " + digitCount + " Index : " + i);
				resultString = resultString.Insert (i, targetSeparatedString);
			}
		}
		Debug.Log ("OldCount");
		return resultString;
	}
#endregion
}
