/*
 * Holds the player's items per category (warriors, weapons, spinners, armor), their unlock state,
 * money, upgrade counters and secret keys, and spawns the chosen prefabs onto the player. Start
 * sizes the info arrays, then InitStaticData fills each prefab's ItemInfo from a JSON resource
 * matched by name, so every lookup here depends on Start having run. Weapon, armor and spinner
 * choices are stored per warrior in index arrays read through currentBeywarriorIndex, so the
 * warrior must be changed before its other parts are equipped. The Equip methods replace the
 * current instance under the player and can report the choice to the inventory web service.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour
{
	/// <summary>
	/// Caps UpgradeHealth at 10 steps, each adding healthUpgradeValue, so the player gains at most
	/// 150 extra max health.
	/// </summary>
	private const int healthUpgradeMax = 10;
	public const int healthUpgradeValue = 15;
	
	/// <summary>
	/// UpgradeStormToken stops once stormUpgradeCurrent reaches this.
	/// </summary>
	private const int stormUpgradeMax = 2;
	public const int stormTokenMax = 3;
	
    /// <summary>
    /// Indexed by warrior slot: entry i is the weapon slot chosen for warrior i, and Start sizes it
    /// to listBeywarrior. The armor and spinner arrays below use the same layout.
    /// </summary>
    private int[] currentWeaponIndex;
    private int[] currentArmorIndex;
    private int[] currentSpinnerIndex;
    /// <summary>
    /// Slot in listBeywarrior of the active warrior. It defaults to 0 and selects which entry of
    /// the per-warrior arrays the current-item methods read and write.
    /// </summary>
    private int currentBeywarriorIndex;

    public int mCurrentMoney;
	public int healthUpgradeCurrent;
    public int stormUpgradeCurrent;
    public int stormTokenCurrent;
  
    public GameObject[] listArmor;
    public GameObject[] listWeapon;
    public GameObject[] listSpinner;
    public GameObject[] listBeywarrior;
	public ItemInfo riftKey;
	
	public WeaponUpgradeInfo[] listWeaponUpgrade;
	public AscensionUpgradeInfo[] ascencionInfos;
	public HealthUpgradeInfo[] healthUpgradeInfos;
    public StormUpgradeInfo[] stormUpgradeInfos;

    /// <summary>
    /// Filled in InitStaticData at the same indices as the prefab arrays. Entries whose prefab name
    /// is not in the data stay null, and armor entries exist only where a matching warrior does.
    /// </summary>
    [HideInInspector]
	public ItemInfo[] listArmorInfo;
    [HideInInspector]
	public ItemInfo[] listWeaponInfo;
    [HideInInspector]
	public ItemInfo[] listSpinnerInfo;
    [HideInInspector]
	public ItemInfo[] listBeywarriorInfo;

    public bool spinnerMecanicUnlocked;
    [HideInInspector]
    public bool eboniteArmorUnlocked;
    [HideInInspector]
    public bool ascensionMecanicUnlocked;
	
    [HideInInspector]
    public StaticData staticData;

    [HideInInspector]
    public bool levelAscension;
    public int currentMoney
    {
        get { return mCurrentMoney; }
    }

    /// <summary>
    /// Used as a first-in first-out queue by AddSecretKey and RemoveSecretKey.
    /// </summary>
    public List<string> secretKey;

    public List<string> SecretKey
    {
        get { return secretKey; }
        set { secretKey = value; }
    }


    /// <summary>
    /// The arrays are allocated first because InitStaticData writes into them by index.
    /// ChangeDisplay then shows the starting money.
    /// </summary>
    public void Start()
    {
        listArmorInfo = new ItemInfo[listArmor.Length];
        currentArmorIndex = new int[listBeywarrior.Length];
        listWeaponInfo = new ItemInfo[listWeapon.Length];
        currentWeaponIndex = new int[listBeywarrior.Length];
        listSpinnerInfo = new ItemInfo[listSpinner.Length];
        currentSpinnerIndex = new int[listBeywarrior.Length];
        listBeywarriorInfo = new ItemInfo[listBeywarrior.Length];
		InitStaticData();
		ChangeDisplay();
    }
	
	/// <summary>
	/// Loads the JSON data, indexes each category by gameAsset, then copies id, price and flags
	/// onto each prefab's ItemInfo whose name matches a key. Dictionary.Add throws on a duplicate
	/// gameAsset. Every item is reset to locked here, so unlocks must be applied after Start.
	/// </summary>
	private void InitStaticData()
	{
		TextAsset textAsset = Resources.Load ("beybladeStaticData") as TextAsset;
		staticData = BUFjson.Decode<StaticData>(textAsset.text);
		
		Dictionary<string, SpinnerStaticData> dictionarySpinner = new Dictionary<string, SpinnerStaticData>();
		for (int i = 0; i < staticData.spinners.Length; i++)
		{
			dictionarySpinner.Add(staticData.spinners[i].gameAsset, staticData.spinners[i]);
		}
		
		Dictionary<string, WeaponStaticData> dictionaryWeapon = new Dictionary<string, WeaponStaticData>();
		for (int i = 0; i < staticData.weapons.Length; i++)
		{
			dictionaryWeapon.Add(staticData.weapons[i].gameAsset, staticData.weapons[i]);
		}
		
		Dictionary<string, BeyWarriorStaticData> dictionaryWarrior = new Dictionary<string, BeyWarriorStaticData>();
		for (int i = 0; i < staticData.beyWarriors.Length; i++)
		{
			dictionaryWarrior.Add(staticData.beyWarriors[i].gameAsset, staticData.beyWarriors[i]);
		}
		
		for (int i = 0; i < listSpinner.Length; i++)
		{
			ItemInfo spinner = listSpinner[i].GetComponent<ItemInfo>();
			if (dictionarySpinner.ContainsKey(spinner.name))
			{
				SpinnerStaticData spinnerData = dictionarySpinner[spinner.name];
				spinner.indexInArray = i;
				spinner.componentId = spinnerData.componentId;
				spinner.isBuyable = spinnerData.buyable;
				spinner.isPickable = spinnerData.pickable;
				spinner.cost = spinnerData.price;
				spinner.isUnlocked = false;
				listSpinnerInfo[i] = spinner;
			}
			else
			{
				Debug.LogWarning("The spinner '"+spinner.name+"' is expected in the database, but it wasn't found");
			}
		}
		
		for (int i = 0; i < listWeapon.Length; i++)
		{
			ItemInfo weapon = listWeapon[i].GetComponent<ItemInfo>();
			if (dictionaryWeapon.ContainsKey(weapon.name))
			{
				WeaponStaticData weaponData = dictionaryWeapon[weapon.name];
				weapon.indexInArray = i;
				weapon.componentId = weaponData.componentId;
				weapon.isBuyable = weaponData.buyable;
				weapon.isPickable = weaponData.pickable;
				weapon.cost = weaponData.price;
				weapon.isUnlocked = false;
				
				// Weapon prefabs must carry ItemInfoWeapon. The level and ascension on the
				// prefab's weapon script are reset.
				ItemInfoWeapon weaponInfo = weapon as ItemInfoWeapon;
				weaponInfo.weaponScript.level = 0;
				weaponInfo.weaponScript.ascension.ascensionType = Ascension.ASCENSION_TYPE.NONE;
				
				listWeaponInfo[i] = weapon;
			}
			else
			{
				Debug.LogWarning("The weapon '"+weapon.name+"' is expected in the database, but it wasn't found");
			}
		}
		
		for (int i = 0; i < staticData.weaponUpgrades.Length; i++)
		{
			// Finds the upgrade object by level and fills it from data entry i. For example, with
			// listWeaponUpgrade holding levels [2, 1] and data in the order [1, 2], step 0 finds
			// level 1 at index 1, moves level 2 to index 1 and puts level 1 at index 0, giving [1,
			// 2].
			WeaponUpgradeInfo weaponUpgrade = GetWeaponUpgrade(staticData.weaponUpgrades[i].level);
			weaponUpgrade.cost = staticData.weaponUpgrades[i].price;
			weaponUpgrade.componentId = staticData.weaponUpgrades[i].componentId;
			
			// swapped into the data's order, so that no entry is overwritten
			listWeaponUpgrade[System.Array.IndexOf(listWeaponUpgrade, weaponUpgrade)] = listWeaponUpgrade[i];
			listWeaponUpgrade[i] = weaponUpgrade;
		}
		
		for (int i = 0; i < ascencionInfos.Length; i++)
		{
			AscensionUpgradeInfo ascension = ascencionInfos[i];
			// Matched by enum name, since GetAscensionStaticData compares type.ToString() with
			// gameAsset.
			AscensionStaticData ascensionData = GetAscensionStaticData(ascension.ascension);
			ascension.weaponCost = ascensionData.weaponCost;
			ascension.armorCost = ascensionData.armorCost;
			ascension.componentId = ascensionData.componentId;
			ascension.isUnlocked = false;
		}
		
		for (int i = 0; i < listBeywarrior.Length; i++)
		{
			// Warrior slots may be empty. Such a slot is also left unset in the armor info and
			// current-index arrays.
			if (listBeywarrior[i] != null)
			{
				ItemInfo beywarrior = listBeywarrior[i].GetComponent<ItemInfo>();
				if (dictionaryWarrior.ContainsKey(beywarrior.name))
				{
					BeyWarriorStaticData beywarriorData = dictionaryWarrior[beywarrior.name];
					beywarrior.indexInArray = i;
					beywarrior.componentId = beywarriorData.componentId;
					beywarrior.isBuyable = beywarriorData.buyable;
					beywarrior.isPickable = beywarriorData.pickable;
					beywarrior.cost = beywarriorData.price;
					beywarrior.isUnlocked = false;
					// Armor is paired with its warrior by index, so listArmor needs an entry at
					// every index that has a matched warrior.
					listArmorInfo[i] = listArmor[i].GetComponent<ItemInfo>();
					listArmorInfo[i].indexInArray = i;
					listArmorInfo[i].isUnlocked = false;
					listBeywarriorInfo[i] = beywarrior;
					// a warrior starts with the weapon and spinner unlocked with it
					currentWeaponIndex[i] = i;
					currentSpinnerIndex[i] = i;
				}
				else
				{
					Debug.LogWarning("The beywarrior '"+beywarrior.name+"' is expected in the database, but it wasn't found");
				}
			}
		}
		
		// The rift key is not read from the data file and is set up by hand. GetBuyableWeapon
		// offers it.
		riftKey.isUnlocked = false;
		riftKey.isBuyable = true;
		riftKey.isPickable = false;
		riftKey.name = "RiftKey";
		riftKey.cost = 10000;
	}
	
	/// <summary>
	/// Linear search by enum name, returning null when no entry matches.
	/// </summary>
	private AscensionStaticData GetAscensionStaticData(Ascension.ASCENSION_TYPE type)
	{
		for (int i = 0; i < staticData.ascensions.Length; i++)
		{
			if (staticData.ascensions[i].gameAsset == type.ToString())
			{
				return staticData.ascensions[i];
			}
		}
		return null;
	}

    /// <summary>
    /// AddMoney, RemoveMoney and SetMoney apply the amount as given and refresh the HUD each time.
    /// </summary>
    public void AddMoney(int _amount)
    {
        mCurrentMoney += _amount;
        ChangeDisplay();
    }

    public void RemoveMoney(int _amount)
    {
        mCurrentMoney -= _amount;
        ChangeDisplay();
    }
	
	public void SetMoney(int _amount)
	{
		mCurrentMoney = _amount;
        ChangeDisplay();
	}
    
    /// <summary>
    /// Does nothing while the menu or its HUD is missing.
    /// </summary>
    public void ChangeDisplay()
    {
        if (Singletons.menu != null && Singletons.menu.hud != null)
        {
            Singletons.menu.hud.ChangeMoney(mCurrentMoney);
        }
    }

    /// <summary>
    /// Two-step lookup: the active warrior picks an entry in currentWeaponIndex, and that entry
    /// picks the weapon info. For example, warrior 2 with currentWeaponIndex[2] = 5 returns
    /// listWeaponInfo[5].
    /// </summary>
    public ItemInfo GetCurrentWeapon()
    {
        return listWeaponInfo[currentWeaponIndex[currentBeywarriorIndex]];
    }
	
	/// <summary>
	/// Returns one name per warrior slot in slot order, empty slots included; an empty slot's index
	/// stays at its default of 0.
	/// </summary>
	public string[] GetCurrentWeaponsEquippedByBeywarrior()
	{
		List<string> result = new List<string>();
		for (int i = 0; i < listBeywarriorInfo.Length; i++)
		{
            result.Add(listWeaponInfo[currentWeaponIndex[i]].name);
		}
		return result.ToArray();
	}

    public ItemInfo GetCurrentArmor()
    {
        return listArmorInfo[currentArmorIndex[currentBeywarriorIndex]];
    }

    public ItemInfo GetCurrentBeyWarrior()
    {
        return listBeywarriorInfo[currentBeywarriorIndex];
    }

    public ItemInfo GetCurrentSpinner()
    {
        return listSpinnerInfo[currentSpinnerIndex[currentBeywarriorIndex]];
    }
	
	public string[] GetCurrentSpinnersEquippedByBeywarrior()
	{
		List<string> result = new List<string>();
		for (int i = 0; i < listBeywarriorInfo.Length; i++)
		{
			result.Add(listSpinnerInfo[currentSpinnerIndex[i]].name);
		}
		return result.ToArray();
	}

    /// <summary>
    /// Indices at or past the end of listWeapon are ignored. The steps run in order: detach and
    /// unequip the old weapon, report to the server, spawn the new weapon at the player's origin,
    /// set its owner before OnEquip, then store the index for the active warrior. With informServer
    /// false, no web service call is made.
    /// </summary>
    public void EquipWeapon(int _index, bool informServer = true)
    {
        if (_index < listWeapon.Length)
        {
            if (Singletons.player.weapon != null)
            {
                Singletons.player.OnUnequip();
                Singletons.player.weapon.Unequip();
            }

            if (informServer)
            {
                Singletons.inventoryWebService.EquipWeaponWebservice(listWeaponInfo[_index].componentId, listBeywarriorInfo[currentBeywarriorIndex].componentId);
            }

            GameObject goBuf = Instantiate(listWeapon[_index]) as GameObject;
            goBuf.transform.parent = Singletons.player.transform;
            goBuf.transform.localPosition = Vector3.zero;
            Singletons.player.weapon = goBuf.GetComponent<BaseWeapon>();
			Singletons.player.weapon.owner = Singletons.player;
            Singletons.player.OnEquip();

            currentWeaponIndex[currentBeywarriorIndex] = _index;
        }
    }

    public void EquipNextWeapon()
    {
        // Moves to the next weapon slot and wraps to 0 after the last; with 4 weapons, slot 3 goes
        // to 0. Locked weapons are not skipped.
        EquipWeapon((currentWeaponIndex[currentBeywarriorIndex] < (listWeapon.Length - 1)) ? (currentWeaponIndex[currentBeywarriorIndex] + 1) : 0);
    }

    /// <summary>
    /// isEbonite is only passed to the web service; the spawned prefab is listArmor[_index] either
    /// way.
    /// </summary>
    public void EquipArmor(int _index, bool isEbonite = false, bool informServer = true)
    {
        if (_index < listArmor.Length)
        {
            if (Singletons.player.armor != null)
            {
                Singletons.player.armor.Unequip();
            }

            if (informServer)
            {
                Singletons.inventoryWebService.EquipArmorWebservice(isEbonite, listBeywarriorInfo[currentBeywarriorIndex].componentId);
            }

            GameObject goBuf = Instantiate(listArmor[_index]) as GameObject;
            goBuf.transform.parent = Singletons.player.transform;
            goBuf.transform.localPosition = Vector3.zero;
            Singletons.player.armor = goBuf.GetComponent<BaseArmor>();

            currentArmorIndex[currentBeywarriorIndex] = _index;
        }
    }

    /// <summary>
    /// Unlike the other equip methods, this one never calls the web service. The new spinner starts
    /// hidden through HideSpinner.
    /// </summary>
    public void EquipSpinner(int _index)
    {
        if (_index < listSpinner.Length)
        {
            if (Singletons.player.spinner != null)
            {
                Singletons.player.spinner.Unequip();
            }

            GameObject goBuf = Instantiate(listSpinner[_index]) as GameObject;
            goBuf.transform.parent = Singletons.player.transform;
            goBuf.transform.localPosition = Vector3.zero;
            Singletons.player.spinner = goBuf.GetComponent<Spinner>();
			Singletons.player.spinner.owner = Singletons.player;
			
			Singletons.player.spinner.HideSpinner();

            currentSpinnerIndex[currentBeywarriorIndex] = _index;
        }
    }

    /// <summary>
    /// DestroyImmediate removes the old model at once rather than at the end of the frame. The
    /// server receives the new warrior's id. currentBeywarriorIndex changes only at the end.
    /// </summary>
    public void EquipBeywarrior(int _index, bool informServer = true)
    {
        if (_index < listBeywarrior.Length)
        {
            if (Singletons.player.model != null)
            {
                DestroyImmediate(Singletons.player.model);
            }

            if (informServer)
            {
                Singletons.inventoryWebService.EquipWarriorWebservice(listBeywarriorInfo[_index].componentId);
            }

            GameObject goBuf = Instantiate(listBeywarrior[_index]) as GameObject;
            goBuf.transform.parent = Singletons.player.transform;
            goBuf.transform.localPosition = Vector3.zero;
			Singletons.player.model = goBuf;
			Singletons.player.FindModelGameObject(goBuf.GetComponent<ItemInfoWarrior>());

            currentBeywarriorIndex = _index;
        }
    }
	
	/// <summary>
	/// The counter rises even when there is no player. With a player, max health grows by 15 and
	/// Heal is called with the whole new max; for example, 100 becomes 115 and Heal receives 115.
	/// </summary>
	public void UpgradeHealth()
	{
		if (healthUpgradeCurrent < healthUpgradeMax)
		{
			healthUpgradeCurrent++;
            
            if (Singletons.player != null)
            {
                Singletons.player.maxHealth += healthUpgradeValue;
                Singletons.player.Heal((int)Singletons.player.maxHealth);
				Singletons.menu.hud.IncreaseHealth(healthUpgradeValue);
            }
		}
	}
	
	/// <summary>
	/// Each call adds at most one upgrade until two are reached. The HUD is told only if it exists.
	/// </summary>
	public void UpgradeStormToken()
    {
        if (stormUpgradeCurrent < stormUpgradeMax)
        {
            stormUpgradeCurrent++;
			
			if (Singletons.menu.hud != null)
			{
				Singletons.menu.hud.AddTokenUpgrade();
			}
        }
    }

    /// <summary>
    /// Armor entries can be null where no warrior matched, hence the null check.
    /// </summary>
    public ItemInfo[] GetUnlockedArmor()
    {
        List<ItemInfo> result = new List<ItemInfo>();
        for (int i = 0; i < listArmorInfo.Length; i++)
        {
            if(listArmorInfo[i] != null && listArmorInfo[i].isUnlocked)
            {
                result.Add(listArmorInfo[i]);
            }
        }
        return result.ToArray();
    }

    public ItemInfo[] GetUnlockedWeapon()
    {
        List<ItemInfo> result = new List<ItemInfo>();
        for (int i = 0; i < listWeaponInfo.Length; i++)
        {
			if(listWeaponInfo[i].isUnlocked)
            {
                result.Add(listWeaponInfo[i]);
            }
        }
        return result.ToArray();
    }

    public ItemInfo[] GetUnlockedSpinner()
    {
        List<ItemInfo> result = new List<ItemInfo>();
        for (int i = 0; i < listSpinnerInfo.Length; i++)
        {
            if (listSpinnerInfo[i].isUnlocked)
            {
                result.Add(listSpinnerInfo[i]);
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Returns only filled warrior slots, so positions shift, and _currentWarrior is the active
    /// warrior's position in that shorter list. For example, slots [A, empty, C] with C active give
    /// [A, C] and 1. It stays 0 if the active slot is empty.
    /// </summary>
    public ItemInfo[] GetWarrior(out int _currentWarrior)
    {
        _currentWarrior = 0;
        List<ItemInfo> result = new List<ItemInfo>();
        for (int i = 0; i < listBeywarriorInfo.Length; i++)
        {
            if (listBeywarrior[i] != null)
            {
                result.Add(listBeywarriorInfo[i]);
                if (i == currentBeywarriorIndex)
                {
                    _currentWarrior = result.Count - 1;
                }
            }
        }
        return result.ToArray();
    }
	
    /// <summary>
    /// Adds the rift key as a buyable item while GetLockedWarrior still finds a locked warrior.
    /// </summary>
    public ItemInfo[] GetBuyableWeapon()
    {
        List<ItemInfo> result = new List<ItemInfo>();
        for (int i = 0; i < listWeaponInfo.Length; i++)
        {
            if (listWeaponInfo[i].isBuyable)
            {
                result.Add(listWeaponInfo[i]);
            }
        }
		if (GetLockedWarrior() != -1)
		{
			result.Add(riftKey);
		}
		
        return result.ToArray();
    }

    public ItemInfo[] GetBuyableSpinner()
    {
        List<ItemInfo> result = new List<ItemInfo>();
        for (int i = 0; i < listSpinnerInfo.Length; i++)
        {
            if (listSpinnerInfo[i].isBuyable)
            {
                result.Add(listSpinnerInfo[i]);
            }
        }
        return result.ToArray();
    }
	
    /// <summary>
    /// Returns the first upgrade with that level, or null.
    /// </summary>
    public WeaponUpgradeInfo GetWeaponUpgrade(int level)
    {
		for (int i = 0; i < listWeaponUpgrade.Length; i++)
		{
			if (listWeaponUpgrade[i].level == level)
			{
				return listWeaponUpgrade[i];
			}
		}
        return null;
    }
	
	public WeaponUpgradeInfo GetWeaponUpgradeByComponentId(int componentId)
	{
		for (int i = 0; i < listWeaponUpgrade.Length; i++)
		{
			if (listWeaponUpgrade[i].componentId == componentId)
			{
				return listWeaponUpgrade[i];
			}
		}
        return null;
	}

    /// <summary>
    /// The foreach casts each entry to ItemInfoWeapon, so the list must hold only that subtype.
    /// </summary>
    public ItemInfoWeapon FindWeaponInfo(int componentId)
    {
        foreach (ItemInfoWeapon weaponInfo in listWeaponInfo)
        {
            if (weaponInfo.componentId == componentId)
            {
                return weaponInfo;
            }
        }
        return null;
    }

    public ItemInfoWarrior FindWarriorInfo(int componentId)
    {
        foreach (ItemInfoWarrior warriorInfo in listBeywarriorInfo)
        {
            if (warriorInfo != null && warriorInfo.componentId == componentId)
            {
                return warriorInfo;
            }
        }
        return null;
    }
	
	/// <summary>
	/// Returns a position in the save game's warrior configs, not a listBeywarrior slot, or -1 when
	/// the id is absent.
	/// </summary>
	public int FindBeywarriorConfigIndex(int configID)
	{
		for (int i = 0; i < Singletons.userManager.saveGame.beyWarriorConfigs.Length; i++)
		{
			if (configID == Singletons.userManager.saveGame.beyWarriorConfigs[i].beyWarriorConfigId)
			{
				return i;
			}
		}
		return -1;
	}

    /// <summary>
    /// Uses two lookups. The weapon config id gives a weapon component id; the last matching config
    /// wins because the loop does not stop. That id then gives the weapon's slot. Falls back to
    /// slot 0 when either lookup finds nothing.
    /// </summary>
    public int FindWeaponIndex(int configId)
    {
		int weaponId = -1;
		for (int i = 0; i < Singletons.userManager.saveGame.weaponConfigs.Length; i++)
		{
			if (configId == Singletons.userManager.saveGame.weaponConfigs[i].weaponConfigId)
			{
				weaponId = Singletons.userManager.saveGame.weaponConfigs[i].weaponId;
			}
		}
		foreach (ItemInfoWeapon weaponInfo in listWeaponInfo)
        {
            if (weaponInfo.componentId == weaponId)
            {
                return weaponInfo.indexInArray;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns indexInArray, which InitStaticData set equal to the slot, or 0 when no warrior has
    /// the id.
    /// </summary>
    public int FindWarriorIndex(int componentId)
    {
		for (int i = 0; i < listBeywarriorInfo.Length; i++)
		{
			if (listBeywarriorInfo[i] != null && listBeywarriorInfo[i].componentId == componentId)
			{
				return listBeywarriorInfo[i].indexInArray;
			}
		}
        return 0;
    }

    public int FindArmorIndex(int componentId)
    {
        foreach (ItemInfoArmor _armor in listArmorInfo)
        {
            if (_armor != null && _armor.componentId == componentId)
            {
                return _armor.indexInArray;
            }
        }
        return 0;
    }
	
	public int FindSpinnerIndex(int componentId)
    {
        foreach (ItemInfoSpinner _spinner in listSpinnerInfo)
        {
            if(_spinner.componentId == componentId)
            {
                return _spinner.indexInArray;
            }
        }
        return 0;
    }
	
	public AscensionUpgradeInfo FindAscensionUpgradeInfo(int componentId)
    {
        foreach (AscensionUpgradeInfo _ascension in ascencionInfos)
        {
            if (_ascension.componentId == componentId)
            {
                return _ascension;
            }
        }
        return null;
    }
	
	public AscensionUpgradeInfo GetAscensionUpgrade(Ascension.ASCENSION_TYPE ascensionType)
	{
		for (int i = 0; i < ascencionInfos.Length; i++)
		{
			if (ascencionInfos[i].ascension == ascensionType)
			{
				return ascencionInfos[i];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// The type must have an entry in ascencionInfos, because the result is used without a null
	/// check.
	/// </summary>
	public int GetAscensionCostForArmor(Ascension.ASCENSION_TYPE ascension)
	{
		return GetAscensionUpgrade(ascension).armorCost;
	}
	
	/// <summary>
	/// Marks every entry of that type as unlocked and, if at least one exists, also flags the
	/// ascension mechanic as unlocked.
	/// </summary>
	public void UnlockAscensionUpgrade(Ascension.ASCENSION_TYPE ascensionType)
	{
		for (int i = 0; i < ascencionInfos.Length; i++)
		{
			if (ascencionInfos[i].ascension == ascensionType)
			{
				ascencionInfos[i].isUnlocked = true;
                ascensionMecanicUnlocked = true;
			}
		}
	}
	
	public int GetAscensionCostForWeapon(Ascension.ASCENSION_TYPE ascension)
	{
		return GetAscensionUpgrade(ascension).weaponCost;
	}

    public int GetCurrentMoney()
    {
        return mCurrentMoney;
    }

    /// <summary>
    /// On the first unlock while the tutorial has not been played and is not bypassed, this records
    /// the preference, sets the flag and shows the inventory tutorial once. UnlockArmor and
    /// UnlockBeywarrior repeat the same step.
    /// </summary>
    public void UnlockWeapon(int _index, bool _byPassTutorial = false)
    {
		listWeaponInfo[_index].isUnlocked = true;
		if (!Singletons.tutorialManager.tutorialInventoryPlayed && !_byPassTutorial)
        {
            Singletons.userManager.UpdatePreference("tutorialInventory", "true");
            Singletons.tutorialManager.tutorialInventoryPlayed = true;
            Singletons.messageManager.ShowMessage(true, "Tutorial", "Inventory");
            Singletons.tutorialManager.ShowFeedback(TutorialManager.FeedbackType.INVENTORY);
        }
    }

    /// <summary>
    /// Armor entries must be ItemInfoArmor for the ebonite flags to be set.
    /// </summary>
    public void UnlockArmor(int _index, bool _eboniteUnlock, bool _eboniteEquipped, bool _byPassTutorial = false)
    {
		listArmorInfo[_index].isUnlocked = true;
		(listArmorInfo[_index] as ItemInfoArmor).isEboniteUnlocked = _eboniteUnlock;
		(listArmorInfo[_index] as ItemInfoArmor).isEboniteEquiped = _eboniteEquipped;
		if (!Singletons.tutorialManager.tutorialInventoryPlayed && !_byPassTutorial)
        {
            Singletons.userManager.UpdatePreference("tutorialInventory", "true");
            Singletons.tutorialManager.tutorialInventoryPlayed = true;
            Singletons.messageManager.ShowMessage(true, "Tutorial", "Inventory");
            Singletons.tutorialManager.ShowFeedback(TutorialManager.FeedbackType.INVENTORY);
        }
    }

    public void UnlockSpinner(int _index)
    {
		listSpinnerInfo[_index].isUnlocked = true;
    }

    /// <summary>
    /// Unlocking a warrior also unlocks the weapon and spinner at the same index, matching the
    /// starting equipment InitStaticData gives it.
    /// </summary>
    public void UnlockBeywarrior(int _index, bool _byPassTutorial = false)
    {
		listBeywarriorInfo[_index].isUnlocked = true;
		listSpinnerInfo[_index].isUnlocked = true;
		listWeaponInfo[_index].isUnlocked = true;
		if (!Singletons.tutorialManager.tutorialInventoryPlayed && !_byPassTutorial)
        {
            Singletons.userManager.UpdatePreference("tutorialInventory", "true");
            Singletons.tutorialManager.tutorialInventoryPlayed = true;
            Singletons.messageManager.ShowMessage(true, "Tutorial", "Inventory");
            Singletons.tutorialManager.ShowFeedback(TutorialManager.FeedbackType.INVENTORY);
        }
    }

    /// <summary>
    /// Replaces the weapon and spinner info arrays with the first two parameters. A value of
    /// another type becomes null through the as cast.
    /// </summary>
    public void ReceiveBackStore(object[] parameter)
    {
        listWeaponInfo = parameter[0] as ItemInfo[];
        listSpinnerInfo = parameter[1] as ItemInfo[];
    }

    /// <summary>
    /// The SetCurrent methods only record indices for the active warrior. Unlike the Equip methods,
    /// they spawn nothing and make no server call.
    /// </summary>
    public void SetCurrentWeapon(int _weaponIndex)
    {
        currentWeaponIndex[currentBeywarriorIndex] = _weaponIndex;
    }

    public void SetCurrentSpinner(int _spinnerIndex)
    {
        currentSpinnerIndex[currentBeywarriorIndex] = _spinnerIndex;
    }

    public void SetCurrentBeywarrior(int _beywarriorIndex)
    {
        currentBeywarriorIndex = _beywarriorIndex;
    }
	
	/// <summary>
	/// The warrior index is set first so that EquipWeapon and EquipSpinner store into, and report
	/// for, the new warrior's entries. EquipBeywarrior sets it again. The warrior and the weapon go
	/// through the web service, but the spinner does not.
	/// </summary>
	public void ChangeCurrentBeywarrior(int _beywarriorIndex)
	{
		currentBeywarriorIndex = _beywarriorIndex;
		EquipBeywarrior(currentBeywarriorIndex);
		EquipWeapon(currentWeaponIndex[currentBeywarriorIndex]);
		EquipSpinner(currentSpinnerIndex[currentBeywarriorIndex]);
	}
	
    /// <summary>
    /// Picks a random locked armor among non-null entries and returns its slot, or -1 if none.
    /// Random.Range with ints excludes the upper bound, so any of the Count candidates can be
    /// chosen.
    /// </summary>
    public int GetLockedArmor()
    {
        List<ItemInfo> items = new List<ItemInfo>();
        for (int i = 0; i < listArmorInfo.Length; i++)
        {
            if (listArmorInfo[i] != null && !listArmorInfo[i].isUnlocked)
            {
                items.Add(listArmorInfo[i]);
            }
        }

        if (items.Count > 0)
        {
            int item = Random.Range(0, items.Count);
            return items[item].indexInArray;
        }

        return -1;
    }

    /// <summary>
    /// Only pickable weapons are candidates.
    /// </summary>
    public int GetLockedWeapon()
    {
        List<ItemInfo> items = new List<ItemInfo>();
        for (int i = 0; i < listWeaponInfo.Length; i++)
        {
            if (!listWeaponInfo[i].isUnlocked && listWeaponInfo[i].isPickable)
            {
                items.Add(listWeaponInfo[i]);
            }
        }

        if (items.Count > 0)
        {
            int item = Random.Range(0, items.Count);
            return items[item].indexInArray;
        }

        return -1;
    }

    /// <summary>
    /// Every locked spinner is a candidate, whatever its pickable flag.
    /// </summary>
    public int GetLockedSpinner()
    {
        List<ItemInfo> items = new List<ItemInfo>();
        for (int i = 0; i < listSpinnerInfo.Length; i++)
        {
            if (!listSpinnerInfo[i].isUnlocked)
            {
                items.Add(listSpinnerInfo[i]);
            }
        }

        if (items.Count > 0)
        {
            int item = Random.Range(0, items.Count);
            return items[item].indexInArray;
        }

        return -1;
    }

    /// <summary>
    /// Not random: returns the lowest-index locked warrior in a filled slot, or -1 if none.
    /// </summary>
    public int GetLockedWarrior()
    {
        List<ItemInfo> items = new List<ItemInfo>();
        for (int i = 0; i < listBeywarriorInfo.Length; i++)
        {
            if (listBeywarrior[i] != null && !listBeywarriorInfo[i].isUnlocked)
            {
                items.Add(listBeywarriorInfo[i]);
            }
        }

        if (items.Count > 0)
        {
            return items[0].indexInArray;
        }

        return -1;
    }

    public void AddSecretKey(string _keyID)
    {
        secretKey.Add(_keyID);
    }

    /// <summary>
    /// Takes the oldest key. The list must not be empty, since reading index 0 of an empty List
    /// throws.
    /// </summary>
    public string RemoveSecretKey()
    {
        string _value = secretKey[0];
        secretKey.RemoveAt(0);
        return _value;
    }
	
	/// <summary>
	/// ChangeToEbonite and ChangeToNormal return a material from the active warrior's
	/// ItemInfoWarrior without applying it.
	/// </summary>
	public Material ChangeToEbonite()
	{
		ItemInfoWarrior warrior = GetCurrentBeyWarrior() as ItemInfoWarrior;
		return warrior.eboniteArmor;
	}
	
	public Material ChangeToNormal()
	{
		ItemInfoWarrior warrior = GetCurrentBeyWarrior() as ItemInfoWarrior;
		return warrior.normalArmor;
	}
}
