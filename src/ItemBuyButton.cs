/*
 * One paint or tyre entry in the shop. LoadData stores the item and draws it locked or unlocked.
 * OnClick applies an unlocked item by posting ChangeColor or ChangeWheel. For a locked item it
 * opens either the watch-ad unlock dialog or a buy confirmation. Those dialogs call BuyYes or
 * UnlockItemSuccess back by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBuyButton : MonoBehaviour {

	public Image paintColor;
	public Image button;
	public Image carlock;
	public Text needmoney;
	public GameDataEditor.GDEItemData  data;
	public ItemType type;
	public Image[] selectedFrame;
	public Image[] unSelectFrame;

	public bool watchAdOption=true;


	/// <summary>
	/// Selected frames and unselected frames are always set to opposite states.
	/// </summary>
	public void ToggleSelectFlag(bool isSelected) {
		for(int i=0;i<selectedFrame.Length;i++)
		{
			selectedFrame[i].enabled=isSelected;
		}
		for(int i=0;i<unSelectFrame.Length;i++)
		{
			unSelectFrame[i].enabled=!isSelected;
		}
	}

	void Start () {
	
	}

	/// <summary>
	/// Must run before OnClick or BuyYes, since both read data.
	/// </summary>
	public void LoadData(GameDataEditor.GDEItemData ndata)
	{
		data=ndata;
		
		if(data.isunlcok)
		{
			SetUnLock();
		}else
		{
			SetLock();
		}
		
	}
	
	public  void OnClick()
	{
		MasterAudio.PlaySound("Menu_Click01",1);
		if(data.isunlcok)
		{
			WatchAdToUnlockItem.Close();
			ChangeData();
		}else
		{

			// watchAdOption decides whether a locked item offers the ad route or only a cash
			// purchase.
			if(watchAdOption==true)
			{
				ShowWatchAdOptionDialog();
			}
			else
			{
				if(type==ItemType.paint)
					InfoWindowsCtrl.AddInfo(this.gameObject,"Do you wanna buy this PAINT?","BuyYes",false,string.Empty);
				if(type==ItemType.wheel)
					InfoWindowsCtrl.AddInfo(this.gameObject,"Do you wanna buy this TYRE?","BuyYes",false,string.Empty);

			}

		}

		
	}

	void ShowWatchAdOptionDialog()
	{
		if(type==ItemType.paint)
			WatchAdToUnlockItem.AddInfo(this.gameObject,"Do you wanna unlock this PAINT?",data.money.ToString(),"BuyYes",
			                            "UnlockItemSuccess");
		if(type==ItemType.wheel)
			WatchAdToUnlockItem.AddInfo(this.gameObject,"Do you wanna unlock this TYRE?",data.money.ToString(),"BuyYes",
			                            "UnlockItemSuccess");
	}

	public void OnAdNoAvailable()
	{

		InfoWindowsCtrl.AddInfo(this.gameObject,WatchAdToUnlockItem.noAdsAvailable,string.Empty,true,string.Empty);
	}
	
	void ChangeData()
	{
		if(type==ItemType.paint)
		{
			NotificationCenter.DefaultCenter.PostNotification(this,"ChangeColor");
		}
		
		if(type==ItemType.wheel)
		{
			NotificationCenter.DefaultCenter.PostNotification(this,"ChangeWheel");
		}
	}

	void  BuyYes()
	{
		// With money 1000 and a price of 600, money drops to 400 and the item unlocks. With money
		// 500, the unlock and shop dialogs open instead.
		if(Main.Sington().GetUserData().money>=data.money)
		{
			Main.Sington().GetUserData().money-=data.money;

			UnlockItemSuccess();
		}else
		{
			if(watchAdOption==true)
			{
				ShowWatchAdOptionDialog();

			}
			InfoWindowsCtrl.AddInfo(this.gameObject,"Not enough cash!\nDo you wanna buy some?","GoShop",
			                        false,string.Empty);
		}

	}

	public void UnlockItemSuccess()
	{
		
		data.isunlcok=true;
		SetUnLock();
		ChangeData();
		MasterAudio.PlaySound("Buy",1);
	}

		
	void GoShop()
	{
		Coins currentCoins=GameObject.FindObjectOfType<Coins>();
		// Nothing happens if no Coins object exists in the scene.
		if(currentCoins)
		{
			currentCoins.SocialButtons.SetActive(false);
			currentCoins.addButton.gameObject.SetActive(false);
			GameObject popShop=currentCoins.popShop;
			
			if(popShop==null)
			{
				// When Coins holds no shop window, a new one is loaded from Resources and given
				// sorting order 4.
				popShop=(GameObject)Instantiate( Resources.Load("PopShopWin/PopShopWindow"));
				popShop.transform.GetComponent<Canvas>().sortingOrder=4;
			}else
			{
				popShop.SetActive(true);
			}
			
		}
		
		
	}
	
	void SetLock()
	{
		
		// Multiplying by 0.5 also halves alpha, so alpha is reset to 1. For example, paint (1,
		// 0.4, 0.2, 1) shows as (0.5, 0.2, 0.1, 1).
		Color dimColor=data.paintcolor*0.5f;
		
		if(type==ItemType.paint)
		{dimColor.a=1;
			paintColor.color=dimColor;
		}
		
		if(type==ItemType.wheel)
		{
			dimColor=Color.white*0.5f;
			dimColor.a=1;


			// Tyres show their icon sprite from Resources/Icon rather than a colour swatch.
			paintColor.sprite=Resources.Load<Sprite>("Icon/"+data.icon);

		}	
		dimColor=Color.white*0.5f;
		dimColor.a=1;
		button.color=dimColor;
		
		
		carlock.gameObject.SetActive(true);
		
		needmoney.text=""+data.money;


		// Locked items hide their unselected frames. SetUnLock turns them back on.
		for(int i=0;i<unSelectFrame.Length;i++)
		{
			unSelectFrame[i].enabled=false;
		}
	}

	void SetUnLock()
	{
		paintColor.color=data.paintcolor;
		
		if(type==ItemType.wheel)
		{

			paintColor.sprite=Resources.Load<Sprite>("Icon/"+data.icon);
			// Tyre icons are drawn untinted, overriding the paint colour set above.
			paintColor.color=Color.white;
		}
		
		button.color=Color.white;
		
		carlock.gameObject.SetActive(false);


		for(int i=0;i<unSelectFrame.Length;i++)
		{
			unSelectFrame[i].enabled=true;
		}
	}



	public enum ItemType
	{
		wheel,
		paint
	}
}
