/*
 * A shop item button: selecting it hands the ID to ShopManager, then previews the item on the shop
 * character. The item's type from EquipmentData picks one of six slot lists; that list is cleared
 * and the entry for this ID activated, and a type outside the six changes nothing on the
 * character.
 */
using UnityEngine;

public class ItemObject : MonoBehaviour {

	public string itemID;

	public void SelectItem()
	{
		// Called for every ID, before and apart from the type checks below.
		ShopManager.instance.GetDataItem(itemID);
		
		EquipmentData.EquipmentList _itemData = EquipmentData.GetItemWithID(itemID);			
		if (_itemData.typeEquipment == TypeEquiptment.Helm)
		{
			// Clearing runs first, so activation is the last change made to this slot's list.
			ShopManager.instance.equipmentCharacter.DisableEquipment(ShopManager.instance.equipmentCharacter.equipmentHeadList);
			ShopManager.instance.equipmentCharacter.ActiveEquipment(ShopManager.instance.equipmentCharacter.equipmentHeadList, itemID);
		}else
		if (_itemData.typeEquipment == TypeEquiptment.TopArmor)
		{
			ShopManager.instance.equipmentCharacter.DisableEquipment(ShopManager.instance.equipmentCharacter.equipmentUpperBodyList);
			ShopManager.instance.equipmentCharacter.ActiveEquipment(ShopManager.instance.equipmentCharacter.equipmentUpperBodyList, itemID);
		}else
		if (_itemData.typeEquipment == TypeEquiptment.LowArmor)
		{
			ShopManager.instance.equipmentCharacter.DisableEquipment(ShopManager.instance.equipmentCharacter.equipmentLowerBodyList);
			ShopManager.instance.equipmentCharacter.ActiveEquipment(ShopManager.instance.equipmentCharacter.equipmentLowerBodyList, itemID);
		}else
		if (_itemData.typeEquipment == TypeEquiptment.OneHandWeapon)
		{
			ShopManager.instance.equipmentCharacter.DisableEquipment(ShopManager.instance.equipmentCharacter.equipmentOneHandList);
			ShopManager.instance.equipmentCharacter.ActiveEquipment(ShopManager.instance.equipmentCharacter.equipmentOneHandList, itemID);
		}else
		if (_itemData.typeEquipment == TypeEquiptment.TwoHandWeapon)
		{
			ShopManager.instance.equipmentCharacter.DisableEquipment(ShopManager.instance.equipmentCharacter.equipmentTwoHandList);
			ShopManager.instance.equipmentCharacter.ActiveEquipment(ShopManager.instance.equipmentCharacter.equipmentTwoHandList, itemID);
		}else
		if (_itemData.typeEquipment == TypeEquiptment.Shield)
		{
			ShopManager.instance.equipmentCharacter.DisableEquipment(ShopManager.instance.equipmentCharacter.equipmentSheildList);
			ShopManager.instance.equipmentCharacter.ActiveEquipment(ShopManager.instance.equipmentCharacter.equipmentSheildList, itemID);
		}
	}
}
