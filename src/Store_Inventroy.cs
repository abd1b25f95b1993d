/*
 * Keeps the player's currencies and items in PlayerPrefs and carries out store purchases. Gold,
 * gems, armor and medkits are integers under fixed keys. The Set_ methods add a non-negative
 * amount to the stored total and then call ActionHandler.Update_UI, so listeners such as TopBarUI
 * redraw. ItemClicked treats category index 1 as weapons: each weapon is bought once and tracked
 * under Weapon_Sub_Item plus its index. Every other category adds the item's quantity to its own
 * key on each purchase. Each purchase sets Constants.isValidPurchase before asking Store_ScreenUI
 * to show its popup, which reads that flag.
 */
using UnityEngine;

public class Store_Inventroy : MonoBehaviour {
	[System.Serializable]
	public class Inventory_Types{
		public string inventory_name;
		/// <summary>
		/// PlayerPrefs key whose count grows by the item's quantity each time a non-weapon item in
		/// this category is bought.
		/// </summary>
		public string _PlayerPrefesKey;
		public Inventory_subTypes[]
		ref_Inventory_Sub_Types;
	}
	[System.Serializable]
	public class Inventory_subTypes{
		/// <summary>
		/// For weapons, this name is also written as a PlayerPrefs key set to 1 on purchase.
		/// </summary>
		public string inventory_Sub_name;
		public UnityEngine.UI.Button ref_obj;
        public UnityEngine.UI.Text equipped_text;
		public UnityEngine.UI.Text ref_quantityText;
		public UnityEngine.UI.Text ref_priceText;
		/// <summary>
		/// Price is in gold. Quantity is what one purchase adds; weapon purchases ignore it.
		/// </summary>
		public int price;
		public int quantity;
	}
    [System.Serializable]
    public class ref_IAP_Meta
    {
        public string Product_Name;
        public int  Product_Price;
        public int Product_Quantity;
    }

    public UnityEngine.UI.Text ref_Armor_Text;
    public UnityEngine.UI.Text ref_Madikit_Text;

    int Parent_Index;
    private static Store_Inventroy _instance;
    public Inventory_Types[] ref_Inventory_Types;
    public ref_IAP_Meta[] ref_IAP_Data;

    void Start()
    {
        // The first launch grants one medkit; First_Time then stays 1, so this happens only once.
        if (PlayerPrefs.GetInt("First_Time", 0) == 0)
        {
            Set_Madikit(1);
            PlayerPrefs.SetInt("First_Time", 1);
        }
        Singleton<Game_Controller>.Instance.ref_Store_Inventory = this;
        UpdateUI();
    }

    void OnEnable()
    {
        UpdateGunStatus();
    }
    public void Set_Total_Gold(int GoldValue)
	{
		// Negative amounts are treated as 0, so this method can only add; spending goes through
		// Consume_Total_Gold.
		if(GoldValue < 0)
		{
			GoldValue = 0;
		}
		PlayerPrefs.SetInt ("Gold", (Get_Total_Gold () + GoldValue));
		UpdateUI ();
	}
	public void Consume_Total_Gold(int GoldValue)
	{
		if(GoldValue < 0)
		{
			GoldValue = 0;
		}
		// No balance check is made here; callers in ItemClicked and Mission_SelectionUI call
		// isValidPurchase first. Example: 150 gold and a price of 100 leave 50.
		PlayerPrefs.SetInt ("Gold", Get_Total_Gold () - GoldValue);
		UpdateUI ();
	}
	public int Get_Total_Gold()
	{
		return PlayerPrefs.GetInt ("Gold", 0);
	}

	public void Set_Total_Gems(int GemsValue)
	{
		if(GemsValue < 0)
		{
			GemsValue = 0;
		}
		PlayerPrefs.SetInt ("Gems", (Get_Total_Gems () + GemsValue));
		UpdateUI ();
	}

	public int Get_Total_Gems()
	{
		return PlayerPrefs.GetInt ("Gems", 0);
	}
	void UpdateUI ()
    {
		ActionHandler.Update_UI ();
	}

	public void Set_Inventory(string key, int quantity)
	{
		// Adds to the existing count (default 0), so buying a quantity-3 pack twice stores 6.
		PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key, 0) + quantity);
		UpdateUI ();
	}

	public bool isValidPurchase(int price)
	{
		// A price equal to the balance passes, so 100 gold buys a 100-gold item.
		if(Get_Total_Gold() >= price)
			return true;
		else
			return false;
	}

	private void unlockWeapon(string unlockedWeaponString)
    {
        PlayerPrefs.SetInt(unlockedWeaponString, 1);
    }

    private void UpdateGunStatus()
    {
        // Category 1 holds the weapons. An owned weapon's button is disabled and its equipped
        // label is shown; any other weapon's button is enabled and its label hidden.
        for (int i = 0; i < ref_Inventory_Types[1].ref_Inventory_Sub_Types.Length; i++)
        {
            if (Get_Weapon_Status(i) == 1)
            {
                ref_Inventory_Types[1].ref_Inventory_Sub_Types[i].ref_obj.interactable = false;
                ref_Inventory_Types[1].ref_Inventory_Sub_Types[i].equipped_text.enabled = true;
            }
            else
            {
                ref_Inventory_Types[1].ref_Inventory_Sub_Types[i].ref_obj.interactable = true;
                ref_Inventory_Types[1].ref_Inventory_Sub_Types[i].equipped_text.enabled = false;
            }
        }
    }

    public void ItemClicked(int Parent_Index, int Child_Index)
    {
        int priceOfItem = ref_Inventory_Types[Parent_Index].ref_Inventory_Sub_Types[Child_Index].price;
        int quantityOfItem = ref_Inventory_Types[Parent_Index].ref_Inventory_Sub_Types[Child_Index].quantity;
        string unlockedWeaponString = ref_Inventory_Types[Parent_Index].ref_Inventory_Sub_Types[Child_Index].inventory_Sub_name;
        string subCategoryName = ref_Inventory_Types[Parent_Index]._PlayerPrefesKey;

        // For a weapon that is already owned, neither branch runs, so no popup appears and no gold
        // is spent.
        if (Parent_Index == 1)
        {
            if (isValidPurchase(priceOfItem) && !Is_Weapons_Already_Purchased(Child_Index))
            {
                Debug.Log("purchased successfully");
                // The ownership mark, the gold spend and the name key are all written before the
                // refresh, so UpdateGunStatus sees the new weapon as owned.
                Set_WeaponsList(Child_Index);
                Consume_Total_Gold(priceOfItem);
                unlockWeapon(unlockedWeaponString);

                Constants.isValidPurchase = true;
                UpdateGunStatus();
                Singleton<Game_Controller>.Instance.ref_Store_ScreenUI.popUP_Status(true);
            }
            else if (!isValidPurchase(priceOfItem) && !Is_Weapons_Already_Purchased(Child_Index))
            {
                Constants.isValidPurchase = false;
                Singleton<Game_Controller>.Instance.ref_Store_ScreenUI.popUP_Status(true);
            }

        }
        // Other categories can be bought repeatedly; each purchase adds the item's quantity under
        // the category key.
        if (Parent_Index != 1)
        {
            if (isValidPurchase(priceOfItem))
            {
                Consume_Total_Gold(priceOfItem);
                Set_Inventory(subCategoryName, quantityOfItem);

                Constants.isValidPurchase = true;
                Singleton<Game_Controller>.Instance.ref_Store_ScreenUI.popUP_Status(true);
            }
            else
            {
                Constants.isValidPurchase = false;
                Singleton<Game_Controller>.Instance.ref_Store_ScreenUI.popUP_Status(true);
            }
        }
    }
    public void Set_Armor(int value)
    {

        if (value < 0)
            value = 0;

        PlayerPrefs.SetInt("Armor", (Get_Armor() + value));
        UpdateUI();

    }

    public int Get_Armor()
    {
        return PlayerPrefs.GetInt("Armor", 0);
    }
    public void Set_Madikit(int value)
    {

        if (value < 0)
            value = 0;

        PlayerPrefs.SetInt("Madikit", (Get_Madikit() + value));
        UpdateUI();
    }

    public int Get_Madikit()
    {
        return PlayerPrefs.GetInt("Madikit", 0);
    }

    /// <summary>
    /// Uses one medkit and returns true. With none left it stores 0 and returns false.
    /// </summary>
    public bool Consume_Madikit()
    {
        int temp = Get_Madikit() - 1;
        if (temp >= 0)
        {
            PlayerPrefs.SetInt("Madikit", temp);
            return true;
        }
        else
        {
            PlayerPrefs.SetInt("Madikit", 0);
            return false;
        }
    }

    public void Set_WeaponsList(int c_Index)
    {
        // Example: index 2 uses key Weapon_Sub_Item2. Any nonzero value counts as owned.
        PlayerPrefs.SetInt("Weapon_Sub_Item" + c_Index, 1);
    }

    public bool Is_Weapons_Already_Purchased(int c_Index)
    {
        return Get_Weapon_Status(c_Index) != 0;
    }

    public int Get_Weapon_Status(int i)
    {
        return PlayerPrefs.GetInt("Weapon_Sub_Item" + i, 0);
    }
}
