/*
 * Reads the saved item ID for each of the six slots from SavePlayer. Every slot object is hidden,
 * then the object whose ID matches each saved ID is shown. When a Status component exists, the six
 * items' stats from EquipmentData are summed into it and HP is refilled. Controller.Start calls
 * LoadEquipment and then reads status for combat.
 */
using UnityEngine;
using System.Collections.Generic;

public class Equipment : MonoBehaviour
{

    /// <summary>
    /// Links an item ID to the scene object shown when that item is equipped.
    /// </summary>
    [System.Serializable]
    public class EquipmentObject
    {
        public string itemID;
        public GameObject itemObject;
    }

    public string itemID_Head;
    public string itemID_Upper_Body;
    public string itemID_Lower_Body;
    public string itemID_One_Hand;
    public string itemID_Two_Hand;
    public string itemID_Sheild;

    public List<EquipmentObject> equipmentHeadList = new List<EquipmentObject>();
    public List<EquipmentObject> equipmentUpperBodyList = new List<EquipmentObject>();
    public List<EquipmentObject> equipmentLowerBodyList = new List<EquipmentObject>();
    public List<EquipmentObject> equipmentOneHandList = new List<EquipmentObject>();
    public List<EquipmentObject> equipmentTwoHandList = new List<EquipmentObject>();
    public List<EquipmentObject> equipmentSheildList = new List<EquipmentObject>();

    [HideInInspector]
    public Status status;

    public void LoadEquipment()
    {
        status = GetComponent<Status>();
        itemID_Head = SavePlayer.LoadItemID_Head();
        itemID_Upper_Body = SavePlayer.LoadItemID_UpperBody();
        itemID_Lower_Body = SavePlayer.LoadItemID_LowerBody();
        itemID_One_Hand = SavePlayer.LoadItemID_OneHand();
        itemID_Two_Hand = SavePlayer.LoadItemID_TwoHand();
        itemID_Sheild = SavePlayer.LoadItem_Sheild();

        // Every slot is hidden first, so after loading only the saved item in each slot is
        // visible.
        DisableEquipment(equipmentHeadList);
        DisableEquipment(equipmentUpperBodyList);
        DisableEquipment(equipmentLowerBodyList);
        DisableEquipment(equipmentOneHandList);
        DisableEquipment(equipmentTwoHandList);
        DisableEquipment(equipmentSheildList);

        ActiveEquipment(equipmentHeadList, itemID_Head);
        ActiveEquipment(equipmentUpperBodyList, itemID_Upper_Body);
        ActiveEquipment(equipmentLowerBodyList, itemID_Lower_Body);
        ActiveEquipment(equipmentOneHandList, itemID_One_Hand);
        ActiveEquipment(equipmentTwoHandList, itemID_Two_Hand);
        ActiveEquipment(equipmentSheildList, itemID_Sheild);

        // Without a Status component, status stays null and no stats are computed.
        if(status != null)
        {
            GetStatus();
        }
    }

    public void DisableEquipment(List<EquipmentObject> equipmentList)
    {
        for(int i = 0; i < equipmentList.Count; i++)
        {
            equipmentList[i].itemObject.SetActive(false);
        }
    }
    /// <summary>
    /// The first matching entry wins. An ID with no match leaves the slot with nothing shown.
    /// </summary>
    public void ActiveEquipment(List<EquipmentObject> equipmentList, string itemID)
    {
        for(int i = 0; i < equipmentList.Count; i++)
        {
            if(equipmentList[i].itemID == itemID)
            {
                equipmentList[i].itemObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Adds hp, attack, defense and block across all six slots, one-hand and two-hand included. For
    /// example, head hp 10, upper hp 20 and the rest 0 give hp 30.
    /// </summary>
    private void GetStatus()
    {
        EquipmentData.EquipmentList _head = EquipmentData.GetItemWithID(itemID_Head);
        EquipmentData.EquipmentList _upper = EquipmentData.GetItemWithID(itemID_Upper_Body);
        EquipmentData.EquipmentList _lower = EquipmentData.GetItemWithID(itemID_Lower_Body);
        EquipmentData.EquipmentList _sheild = EquipmentData.GetItemWithID(itemID_Sheild);
        EquipmentData.EquipmentList _oneHand = EquipmentData.GetItemWithID(itemID_One_Hand);
        EquipmentData.EquipmentList _twoHand = EquipmentData.GetItemWithID(itemID_Two_Hand);
        Debug.Log("Weapon Attack : " + _oneHand.attack + "|| Name : " + _oneHand.itemName);

        status.hp  = _head.hp  +  _upper.hp  +  _lower.hp  +  _sheild.hp  +  _oneHand.hp  +  _twoHand.hp;
        status.attack = _head.attack + _upper.attack + _lower.attack + _sheild.attack + _oneHand.attack + _twoHand.attack;
        status.defense = _head.defense + _upper.defense + _lower.defense + _sheild.defense + _oneHand.defense + _twoHand.defense;
        // Loading always restores full health at the new total.
        status.currentHp = status.hp;
        status.block = _head.block + _upper.block + _lower.block + _sheild.block + _oneHand.block + _twoHand.block ;
    }
}
