/*
 * Static wrappers around PlayerPrefs hold the player's progress: money, an inventory kept as one
 * comma-separated ID string, one equipped ID per equipment slot, enemy and player indices, stage
 * pass flags, the current stage and its reward. A purchase goes SaveBuyItem, then
 * SaveItemInventory, then SaveSelectItem, which asks EquipmentData for the item's type to choose
 * the slot key.
 */
using UnityEngine;

public class SavePlayer : MonoBehaviour 
{
	/// <summary>
	/// Buys only when money covers the price; e.g. 150 money and price 100 saves 50, adds the ID
	/// and equips it. With too little money nothing is written, and ownership is not checked here.
	/// </summary>
	public static void SaveBuyItem(string itemID, int price)
	{
		//BuyItem
		int myMoney = SavePlayer.LoadMoney();
		
		bool canBuy = false;
		if (myMoney >= price)
		{
			canBuy = true;			
		}
		
		if (canBuy)
		{
			myMoney -= price;
			SaveMoney(myMoney);
			SaveItemInventory(itemID);
			SaveSelectItem(itemID);
		}
	}

	/// <summary>
	/// The slot key follows the item's type from EquipmentData; a type matching none of the six
	/// branches saves nothing.
	/// </summary>
	public static void SaveSelectItem(string itemID)
	{
		EquipmentData.EquipmentList _itemData = EquipmentData.GetItemWithID(itemID);
		
		Debug.Log("SaveSelectItem : " + itemID);
		
		if (_itemData.typeEquipment == TypeEquiptment.Helm)
		{
			SaveItemID_Head(itemID);			
		}else
		if (_itemData.typeEquipment == TypeEquiptment.TopArmor)
		{
			SaveItemID_UpperBody(itemID);
		}else
		if (_itemData.typeEquipment == TypeEquiptment.LowArmor)
		{
			SaveItemID_LowerBody(itemID);
		}else
		if (_itemData.typeEquipment == TypeEquiptment.OneHandWeapon)
		{
			SaveItemID_OneHand(itemID);
		}else
		if (_itemData.typeEquipment == TypeEquiptment.TwoHandWeapon)
		{
			SaveItemID_TwoHand(itemID);
		}else
		if (_itemData.typeEquipment == TypeEquiptment.Shield)
		{
			SaveItemID_Sheild(itemID);
		}
	}

	public static bool CheckExistItem(string itemID)
	{
		// Matches whole entries only. An empty inventory splits into one empty string, so an empty
		// itemID matches it.
		string[] checkItem = LoadItemInventory().Split(',');
		for (int i = 0; i < checkItem.Length; i++)
		{
			if (checkItem[i] == itemID)
			{
				return true;
			}
		}
	
		return false;	
	}
	
	/// <summary>
	/// True only when the ID is the one stored for its own type's slot; the fallback IDs in the
	/// Load methods count as equipped when a slot was never saved.
	/// </summary>
	public static bool CheckUseItem(string itemID)
	{
		EquipmentData.EquipmentList _itemData = EquipmentData.GetItemWithID(itemID);
		
		if (_itemData.typeEquipment == TypeEquiptment.Helm)
		{
			if (itemID == LoadItemID_Head())
			return true;
		}else
		if (_itemData.typeEquipment == TypeEquiptment.TopArmor)
		{
			if (itemID == LoadItemID_UpperBody())
			return true;
		}else
		if (_itemData.typeEquipment == TypeEquiptment.LowArmor)
		{
			if (itemID == LoadItemID_LowerBody())
			return true;
		}else
		if (_itemData.typeEquipment == TypeEquiptment.OneHandWeapon)
		{
			if (itemID == LoadItemID_OneHand())
			return true;
		}else
		if (_itemData.typeEquipment == TypeEquiptment.TwoHandWeapon)
		{
			if (itemID == LoadItemID_TwoHand())
			return true;
		}else
		if (_itemData.typeEquipment == TypeEquiptment.Shield)
		{
			if (itemID == LoadItem_Sheild())
			return true;
		}
		
		return false;
	}

	
	
	public static void SaveMoney(int money)
	{
		PlayerPrefs.SetInt("MyMoney", money);
	}
	
	/// <summary>
	/// Adds a comma only after the first entry, e.g. "A" then "B" gives "A,B"; repeated IDs are
	/// appended again.
	/// </summary>
	public static void SaveItemInventory(string itemID)
	{
		string inventoryItemID = PlayerPrefs.GetString("Inventory", string.Empty);
		
		if (inventoryItemID == string.Empty)
		{
			inventoryItemID += itemID;
		}else
		{
			inventoryItemID += "," + itemID;
		}
		
		PlayerPrefs.SetString("Inventory", inventoryItemID);
	}

	public static void SaveItemID_Head(string itemID)
	{
		PlayerPrefs.SetString("ItemID_Head", itemID);
	}
	
	public static void SaveItemID_UpperBody(string itemID)
	{
		PlayerPrefs.SetString("ItemID_Upper_Body", itemID);
	}
	
	public static void SaveItemID_LowerBody(string itemID)
	{
		PlayerPrefs.SetString("ItemID_Lower_Body", itemID);
	}
	
	public static void SaveItemID_OneHand(string itemID)
	{
		PlayerPrefs.SetString("ItemID_One_Hand", itemID);
	}

	public static void SaveItemID_TwoHand(string itemID)
	{
		PlayerPrefs.SetString("ItemID_Two_Hand", itemID);
	}

	public static void SaveItemID_Sheild(string itemID)
	{
		PlayerPrefs.SetString("ItemID_Sheild", itemID);
	}
	
	//-------------
	
	public static string LoadItemInventory()
	{
		return PlayerPrefs.GetString("Inventory", string.Empty);
	}
	
	public static int LoadMoney()
	{
		return PlayerPrefs.GetInt("MyMoney",0);
	}

	/// <summary>
	/// These fallbacks apply until a slot is saved; the two-hand and shield slots fall back to an
	/// empty string instead.
	/// </summary>
	public static string LoadItemID_Head()
	{
		return PlayerPrefs.GetString("ItemID_Head", "H0001");
	}
	
	public static string LoadItemID_UpperBody()
	{
		return PlayerPrefs.GetString("ItemID_Upper_Body", "UB0001");
	}
	
	public static string LoadItemID_LowerBody()
	{
		return PlayerPrefs.GetString("ItemID_Lower_Body", "LB0001");
	}
	
	public static string LoadItemID_OneHand()
	{
		return PlayerPrefs.GetString("ItemID_One_Hand", "1H0001");
	}
	
	public static string LoadItemID_TwoHand()
	{
		return PlayerPrefs.GetString("ItemID_Two_Hand", string.Empty);
	}

	public static string LoadItem_Sheild()
	{
		return PlayerPrefs.GetString("ItemID_Sheild", string.Empty);
	}
	
	//-------------
	
	public static void SaveSelectEnemy(int index)
	{
		PlayerPrefs.SetInt("IndexEnemy", index);
	}

	public static int LoadSelectEnemy()
	{
		return PlayerPrefs.GetInt("IndexEnemy" , 0);
	}

	public static void SaveSelectPlayer(int index)
	{
		PlayerPrefs.SetInt("IndexPlayer", index);
	}
	
	public static int LoadSelectPlayer()
	{
		return PlayerPrefs.GetInt("IndexPlayer" , 0);
	}
	
	//-----------
	public static void SaveStagePass(string stageName, int value)
	{
		// Writes only while the stored value is 0, so once a stage is saved as 1 a later 0 cannot
		// clear it.
		if (LoadStagePass(stageName) == 0)
		PlayerPrefs.SetInt(stageName, value);	
	}
	
	public static int LoadStagePass(string stageName)
	{
		return PlayerPrefs.GetInt(stageName, 0);
	}
	
	public static void SaveCurrentSelectStage(string stageName)
	{
		PlayerPrefs.SetString("CurrentStageName", stageName);
	}
	
	public static string LoadCurrentSelectStage()
	{
		// With no default given, PlayerPrefs returns an empty string if the key was never set;
		// LoadReward likewise returns 0.
		return PlayerPrefs.GetString("CurrentStageName");
	}
	
	public static void SaveReward(int money)
	{
		PlayerPrefs.SetInt("Reward", money);
	}
	
	public static int LoadReward()
	{
		return PlayerPrefs.GetInt("Reward");
	}
}
