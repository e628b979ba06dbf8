using UnityEngine;
using System.Collections.Generic;
#if UNITY_EDITOR
using UnityEditor;
#endif

public class EquipmentData : ScriptableObject
{
	private const string EquipmentDataSettingAssetName = "EquipmentDataSetting";
	private const string EquipmentDataSettingPath = "Resources";
	private const string EquipmentDataSettingAssetExtension = ".asset";

	private static EquipmentData instance;
	
	//inspector
	[SerializeField] private TypeEquiptment selectList;
	[SerializeField] private string[] itemID = new string[0];
	[SerializeField] private string[] itemName = new string[0];
	[SerializeField] private int[] hp = new int[0];
	[SerializeField] private int[] attack = new int[0];
	[SerializeField] private int[] defense = new int[0];
	[SerializeField] private int[] block = new int[0];
	[SerializeField] private TypeEquiptment[] typeEquipment = new TypeEquiptment[0];
	[SerializeField] private int[] price = new int[0];

	public struct EquipmentList
	{
		public int index;		
		public string itemID;
		public string itemName;
		public int hp;
		public int attack;
		public int defense;
		public int block;
		public int price;
		public TypeEquiptment typeEquipment;		
	}

	private static EquipmentData Instance
	{
		get
		{
			if (instance == null)
			{
				instance = Resources.Load(EquipmentDataSettingAssetName) as EquipmentData;
				if (instance == null)
				{
					// If not found, autocreate the asset object.
					instance = CreateInstance<EquipmentData>();
#if UNITY_EDITOR
					string properPath = System.IO.Path.Combine(Application.dataPath, EquipmentDataSettingPath);
					if (!System.IO.Directory.Exists(properPath))
					{
						AssetDatabase.CreateFolder("Assets", "Resources");
					}

					string fullPath = System.IO.Path.Combine(System.IO.Path.Combine("Assets", EquipmentDataSettingPath),
						EquipmentDataSettingAssetName + EquipmentDataSettingAssetExtension);
					AssetDatabase.CreateAsset(instance, fullPath);
#endif

				}
			}
			return instance;
		}
	}

	public TypeEquiptment selectList_Val
	{
		get { return selectList; }
		set
		{
			selectList = value;
			DirtyEditor();
		}
	}

	public string[] ItemID 
	{
		get { return itemID; }
		set
		{
			if (itemID != value)
			{
				itemID = value;
				DirtyEditor();
			}
		}
	}

	public string[] ItemName 
	{
		get { return itemName; }
		set
		{
			if (itemName != value)
			{
				itemName = value;
				DirtyEditor();
			}
		}
	}

	public int[] Hp 
	{
		get { return hp; }
		set
		{
			if (hp != value)
			{
				hp = value;
				DirtyEditor();
			}
		}
	}

	public int[] Attack 
	{
		get { return attack; }
		set
		{
			if (attack != value)
			{
				attack = value;
				DirtyEditor();
			}
		}
	}

	public int[] Defense 
	{
		get { return defense; }
		set
		{
			if (defense != value)
			{
				defense = value;
				DirtyEditor();
			}
		}
	}

	public int[] Block 
	{
		get { return block; }
		set
		{
			if (block != value)
			{
				block = value;
				DirtyEditor();
			}
		}
	}

	public TypeEquiptment[] TypeEquipments 
	{
		get { return typeEquipment; }
		set
		{
			if (typeEquipment != value)
			{
				typeEquipment = value;
				DirtyEditor();
			}
		}
	}

	public int[] Price
	{
		get { return price; }
		set
		{
			if (price != value)
			{
				price = value;
				DirtyEditor();
			}
		}
	}

	
	//Method

	public EquipmentList[] GetEquipmentListWithType(TypeEquiptment _typequipment)
	{
		List<EquipmentList> _equipment_List = new List<EquipmentList>();
		for (int index = 0; index < TypeEquipments.Length; index++)
		{
			if (TypeEquipments[index] == _typequipment)
			{				
				EquipmentList _list = new EquipmentList();
				_list.index = index;
				_list.itemID = ItemID[index];
				_list.itemName = ItemName[index];
				_list.hp = Hp[index];
				_list.attack = Attack[index];
				_list.defense = Defense[index];
				_list.block = Block[index];
				_list.price = Price[index];
				_list.typeEquipment = TypeEquipments[index];				
				_equipment_List.Add(_list);
			}
		}

		return _equipment_List.ToArray();
	}

	public void AddItem()
	{
		List<string> _itemID = new List<string>(ItemID);
		List<string> _itemName = new List<string>(ItemName);
		List<int> _hp = new List<int>(Hp);
		List<int> _attack = new List<int>(Attack);
		List<int> _defense = new List<int>(Defense);
		List<int> _block = new List<int>(Block);
		List<TypeEquiptment> _typeEquipment = new List<TypeEquiptment>(TypeEquipments);
		List<int> _price = new List<int>(Price);

		_itemID.Add("[Enter ID]");
		_itemName.Add("[Enter Name]");
		_hp.Add(0);
		_attack.Add(0);
		_defense.Add(0);
		_block.Add(0);
		_typeEquipment.Add(selectList_Val);
		_price.Add(0);	

		ItemID = _itemID.ToArray();
		ItemName = _itemName.ToArray();
		Hp = _hp.ToArray();
		Attack = _attack.ToArray();
		Defense = _defense.ToArray();
		Block = _block.ToArray();
		TypeEquipments = _typeEquipment.ToArray();
		Price = _price.ToArray();
	}

	public void DeleteItem(int _index)
	{
		if (_index < ItemID.Length)
		{
			List<string> _itemID = new List<string>(ItemID);
			List<string> _itemName = new List<string>(ItemName);
			List<int> _hp = new List<int>(Hp);
			List<int> _attack = new List<int>(Attack);
			List<int> _defense = new List<int>(Defense);
			List<int> _block = new List<int>(Block);
			List<TypeEquiptment> _typeEquipment = new List<TypeEquiptment>(TypeEquipments);
			List<int> _price = new List<int>(Price);

			_itemID.RemoveRange(_index, 1);
			_itemName.RemoveRange(_index, 1);
			_hp.RemoveRange(_index, 1);
			_attack.RemoveRange(_index, 1);
			_defense.RemoveRange(_index, 1);
			_block.RemoveRange(_index, 1);
			_typeEquipment.RemoveRange(_index, 1);
			_price.RemoveRange(_index, 1);

			ItemID = _itemID.ToArray();
			ItemName = _itemName.ToArray();
			Hp = _hp.ToArray();
			Attack = _attack.ToArray();
			Defense = _defense.ToArray();
			Block = _block.ToArray();
			TypeEquipments = _typeEquipment.ToArray();
			Price = _price.ToArray();
		}
	}

	public static EquipmentList GetItemWithID(string itemID)
	{
		if (itemID == string.Empty)
			return new EquipmentList();
		
		int index = -1;
		for (int i = 0; i < Instance.ItemID.Length; i++)
		{
			if (Instance.ItemID[i] == itemID)
			{
				index = i;
				break;
			}
		}
		if (index == -1)
			return new EquipmentList();

		EquipmentList _data = new EquipmentList();
		_data.itemID = Instance.ItemID[index];
		_data.itemName = Instance.ItemName[index];
		_data.hp = Instance.Hp[index];
		_data.attack = Instance.Attack[index];
		_data.defense = Instance.Defense[index];
		_data.block = Instance.Block[index];
		_data.price = Instance.Price[index];
		_data.typeEquipment = Instance.TypeEquipments[index];
		return _data;
	}
	private static void DirtyEditor()
	{
#if UNITY_EDITOR
		EditorUtility.SetDirty(Instance);
#endif
	}
}
