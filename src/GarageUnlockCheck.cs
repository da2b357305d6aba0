/*
 * Shows three badges telling whether the car currently selected in the garage can afford a paint,
 * tyre or upgrade unlock. Update counts freshLeftTime down and, on reaching zero, calls
 * FreshState. FreshState resets the timer, reads the user's money and the current car, then runs
 * the checks below.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageUnlockCheck : MonoBehaviour {

	public Garage targetGarage;
	public GameObject paintUnlockAvailable;
	public GameObject tyreUnlockAvailable;
	public GameObject upgradeAvailable;

	public float freshInterval=0.2f;
	public float freshLeftTime;

	public GameDataEditor.GDEUserDataData userData;
	public GameDataEditor.GDECarData preCarData;

	public int preCoinCount=-1;

	public void FreshState()
	{
		freshLeftTime = freshInterval;

		userData=Main.Sington().GetUserData();
		preCarData=targetGarage.GetNowCar();
		preCoinCount=userData.money;

		// A badge left unassigned is skipped. A locked car shows no badge, because each check is
		// combined with isunlcok.
		if(paintUnlockAvailable)
		{
			paintUnlockAvailable.SetActive(CheckItemUnlock(preCarData.paint_list,preCoinCount)
			                               &&preCarData.isunlcok);
		}
		if(tyreUnlockAvailable)
		{
			tyreUnlockAvailable.SetActive(CheckItemUnlock(preCarData.wheel_list,preCoinCount)
			                               &&preCarData.isunlcok);
		}
		if(upgradeAvailable)
		{
			upgradeAvailable.SetActive(CheckUpgrade(preCarData,preCoinCount)
			                           &&preCarData.isunlcok);
		}



	}

	public bool CheckUpgrade(GameDataEditor.GDECarData targetCar,int coinCount)
	{
		bool result=false;

		// Level 5 never offers an upgrade. For example, with the car at level 3, upgradeMoney 500
		// and 600 coins, this returns true.
		if(targetCar.currentLevel!=5
		   &&coinCount>=targetCar.upgradeMoney)
		{
			result=true;
		}

		return result;
	}

	public bool CheckBuyCar(List<GameDataEditor.GDECarData> carList,int coinCount)
	{
		bool result=false;

		// Returns true if any locked car costs no more than coinCount. An empty list gives false.
		for(int i=0;i<carList.Count;i++)
		{
			if(!carList[i].isunlcok
			   && coinCount>=carList[i].money)
			{
				result=true;
			}
		}

		return result;
	}

	bool CheckItemUnlock(List<GameDataEditor.GDEItemData> itemList,int coinCount)
	{
		bool result=false;

		// With locked items priced 300 and 800 and 500 coins, the first one makes the result true.
		for(int i=0;i<itemList.Count;i++)
		{
			if(!itemList[i].isunlcok
			   && coinCount>=itemList[i].money)
			{
				result=true;
			}
		}

		return result;
	}

	void Start () {
	
	}
	

	void Update () {
		// freshLeftTime starts at 0, so the first Update drops below zero and refreshes at once.
		// FreshState then sets it to 0.2, giving roughly five refreshes a second.
		if(freshLeftTime>=0) {
			freshLeftTime-=Time.deltaTime;
			if(freshLeftTime<=0)
			{
				FreshState();
			}
		}


	}
}
