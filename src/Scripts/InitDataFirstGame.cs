/*
 * On first launch, tracked by the Init key, writes defaultItemID as the inventory, e.g. {"A","B"}
 * becomes "A,B"; later launches leave it alone.
 */
using UnityEngine;

public class InitDataFirstGame : MonoBehaviour {

	public string[] defaultItemID;


	void Awake()
	{
		var isInit = PlayerPrefs.GetInt("Init", 0);
	
		if (isInit == 0)
		{
			string inventoryItemID = string.Empty;
		
			for (int i = 0; i < defaultItemID.Length; i++)
			{
				if (i == 0)
				{
					inventoryItemID += defaultItemID[i];
				}else
				{
					inventoryItemID += "," + defaultItemID[i];
				}
			}
		
			PlayerPrefs.SetString("Inventory", inventoryItemID);
			
			PlayerPrefs.SetInt("Init", 1);
		}
	}
}
