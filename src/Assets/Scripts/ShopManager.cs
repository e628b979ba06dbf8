/*
 * Equipment shop screen that shows one item at a time with its stats, reading money and ownership
 * from SavePlayer and item data from EquipmentData. GetDataItem stores the shown item in
 * itemIdSelect, which ButtonBuyItem and ButtonUseItem act on, so an item must be shown first;
 * Start does this with defaultItemID. After a purchase or selection, the money text and equipment
 * are reloaded and the same item is redrawn, so its buttons follow the saved state. The category
 * buttons show one of six item lists, and ButtonBack fades to black before loading sceneNameBack.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShopManager : MonoBehaviour {

	public Text text_Money;

	public Text text_ItemName;
	public Text text_Price;
	public Text text_Hp;
	public Text text_Attack;
	public Text text_Defense;
	public Text text_Block;

	public Image blackSceen;
	public float speedFade;

	public string defaultItemID;
	public string sceneNameBack;

	public Equipment equipmentCharacter;

	public GameObject priceRootObject;
	public GameObject btnBuy;
	public GameObject btnUse;

	public GameObject itemList_Head;
	public GameObject itemList_UpperBody;
	public GameObject itemList_LowerBody;
	public GameObject itemList_1Hand;
	public GameObject itemList_2Hand;
	public GameObject itemList_Shield;

	private string itemIdSelect;

	public static ShopManager instance;

	void Start () {
		instance = this;

		LoadData ();
		SetItemListStart ();
	}

	void LoadData(){
		text_Money.text = "$" + SavePlayer.LoadMoney ();
		equipmentCharacter.LoadEquipment ();
	}

	void SetItemListStart(){
		itemList_Head.SetActive (true);
		itemList_UpperBody.SetActive (false);
		itemList_LowerBody.SetActive (false);
		itemList_1Hand.SetActive (false);
		itemList_2Hand.SetActive (false);
		itemList_Shield.SetActive (false);

		GetDataItem (defaultItemID);
	}

	/// <summary>
	/// There are three states. Owned and in use shows neither button nor price, owned but not in
	/// use shows only Use, and not owned shows Buy with the price.
	/// </summary>
	public void GetDataItem(string itemID){
		EquipmentData.EquipmentList itemGet = EquipmentData.GetItemWithID (itemID);
		if (SavePlayer.CheckExistItem (itemID)) {
			btnBuy.SetActive (false);
			priceRootObject.SetActive (false);

			if (SavePlayer.CheckUseItem (itemID)) {
				btnUse.SetActive (false);
			} else {
				btnUse.SetActive (true);
			}
		} else {
			btnBuy.SetActive (true);
			priceRootObject.SetActive (true);
			btnUse.SetActive (false);
		}

		text_ItemName.text = itemGet.itemName;
		text_Price.text = "$" + itemGet.price;
		text_Hp.text = "HP : +" + itemGet.hp;
		text_Attack.text = "Attack : +" + itemGet.attack;
		text_Defense.text = "Defense : +" + itemGet.defense;
		text_Block.text = "Block : +" + itemGet.block;

		// Set last; buy and use act on whatever id was shown most recently.
		itemIdSelect = itemID;
	}

	public void ButtonBuyItem(){
		EquipmentData.EquipmentList itemGet = EquipmentData.GetItemWithID (itemIdSelect);
		// The price passed here is read again from EquipmentData, not from the shown text.
		SavePlayer.SaveBuyItem (itemIdSelect, itemGet.price);
		// Reloading first updates the money text. GetDataItem then reads ownership again from
		// SavePlayer, so Buy gives way to Use once the save records the item.
		LoadData ();
		GetDataItem (itemIdSelect);
	}

	public void ButtonUseItem(){
		SavePlayer.SaveSelectItem (itemIdSelect);
		Debug.Log (itemIdSelect);
		LoadData ();
		GetDataItem (itemIdSelect);
	}

	public void ButtonItemListHead() {
		itemList_Head.SetActive (true);
		itemList_UpperBody.SetActive (false);
		itemList_LowerBody.SetActive (false);
		itemList_1Hand.SetActive (false);
		itemList_2Hand.SetActive (false);
		itemList_Shield.SetActive (false);
	}

	public void ButtonItemListUpperBody() {
		itemList_Head.SetActive (false);
		itemList_UpperBody.SetActive (true);
		itemList_LowerBody.SetActive (false);
		itemList_1Hand.SetActive (false);
		itemList_2Hand.SetActive (false);
		itemList_Shield.SetActive (false);
	}

	public void ButtonItemListLowerBody() {
		itemList_Head.SetActive (false);
		itemList_UpperBody.SetActive (false);
		itemList_LowerBody.SetActive (true);
		itemList_1Hand.SetActive (false);
		itemList_2Hand.SetActive (false);
		itemList_Shield.SetActive (false);
	}

	public void ButtonItemList1Hand() {
		itemList_Head.SetActive (false);
		itemList_UpperBody.SetActive (false);
		itemList_LowerBody.SetActive (false);
		itemList_1Hand.SetActive (true);
		itemList_2Hand.SetActive (false);
		itemList_Shield.SetActive (false);
	}

	public void ButtonItemList2Hand() {
		itemList_Head.SetActive (false);
		itemList_UpperBody.SetActive (false);
		itemList_LowerBody.SetActive (false);
		itemList_1Hand.SetActive (false);
		itemList_2Hand.SetActive (true);
		itemList_Shield.SetActive (false);
	}

	public void ButtonItemListShield() {
		itemList_Head.SetActive (false);
		itemList_UpperBody.SetActive (false);
		itemList_LowerBody.SetActive (false);
		itemList_1Hand.SetActive (false);
		itemList_2Hand.SetActive (false);
		itemList_Shield.SetActive (true);
	}

	public void ButtonBack(){
		FadeBlack (0, sceneNameBack);
	}

	public void FadeBlack(float deley, string sceneName){
		StartCoroutine (FadeScreenToBlack (deley, sceneName));
	}

	IEnumerator FadeScreenToBlack(float deley, string sceneName){
		yield return new WaitForSeconds (deley);

		// Moved to the last sibling so the overlay draws over the rest of its parent's UI.
		blackSceen.transform.SetAsLastSibling ();
		
		// Alpha rises by speedFade per second, so speedFade 2 goes from 0 to opaque in about half
		// a second. The scene loads only once alpha reaches 1, so a speedFade of 0 never leaves
		// the loop.
		while (blackSceen.color.a < 1) {
			blackSceen.color += new Color(0,0,0,speedFade * Time.deltaTime);
			yield return null;
		}

		Application.LoadLevel (sceneName);
	}
}
