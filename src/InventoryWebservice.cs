/*
 * Sends shop, upgrade, ascension and equipment requests as POST packets through the shared web
 * service. Every packet carries the user's session id. Each request stores its caller's callback
 * in a field, and the matching private handler reads that field when the reply arrives. Because
 * each kind of request has just one slot, a second request sent before the first reply replaces
 * the first callback. Handlers decode the JSON reply and call the callback only when both the
 * transport and the decoded error field show success. Otherwise they only log.
 */
using UnityEngine;
using System.Collections;

public class InventoryWebservice : MonoBehaviour
{
	//BUY COMPONENTS
	private object purchaseCallbackFlashPackage;
	/// <summary>
	/// Written by PurchaseComponent and read by OnPurchaseComponent. The other callback fields pair
	/// up with their requests in the same way.
	/// </summary>
	private OnPurchaseComponent purchaseCallback;
	
	private OnPurchaseRiftKey riftKeyCallback;

	//UPGRADE WEAPON
	private object upgradeWeaponFlashPackage;
	private OnUpgradeWeappon upgradeWeaponCallback;
	
	//WEAPON ASCENSION
	private object weaponAscensionFlashPackage;
	private OnApplyWeaponAscension weaponAscensionCallback;
	
	//ARMOR ASCENSION
	private object armorAscensionFlashPackage;
	private OnApplyArmorAscension armorAscensionCallback;
	
	#region SHOP
	/// <summary>
	/// levelUnlocked is sent as given, so the default of -1 reaches the server as -1.
	/// </summary>
	public void PurchaseComponent(int componentId, int levelUnlocked = -1, OnPurchaseComponent callback = null)
	{
		purchaseCallback = callback;
		
		Hashtable packet = new Hashtable();
		packet.Add("componentId", componentId);
		packet.Add("levelUnlocked", levelUnlocked);
		packet.Add("sessionId", Singletons.userManager.sessionId);
		Singletons.webService.SendPostRequest ("purchaseComponent", OnPurchaseComponent, packet);
	}
	
	/// <summary>
	/// Two failure levels are handled. A failed transport logs info.error. A reply with a non-null
	/// error logs that error. In neither case is the callback called.
	/// </summary>
	private void OnPurchaseComponent (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			PurchaseComponentResponse purchaseResponse = BUFjson.Decode<PurchaseComponentResponse>(info.text);
			
			if(purchaseResponse.error == null)
			{
				if(purchaseCallback != null)
					purchaseCallback(purchaseResponse);
			}
			else
				Debug.Log("Failed to purchase component. Error: " + purchaseResponse.error.ToString());		
		}
		else
			Debug.Log("Failed to purchase component. Error: " + info.error);
	}
	#endregion
	
	#region Rift Keys
	/// <summary>
	/// Only the session id is sent. The server chooses what is bought.
	/// </summary>
	public void PurchaseRiftKey(OnPurchaseRiftKey callback = null)
	{
		riftKeyCallback = callback;
		
		Hashtable packet = new Hashtable();
		packet.Add("sessionId", Singletons.userManager.sessionId);
		Singletons.webService.SendPostRequest ("purchaseRiftKey", OnPurchaseRiftKey, packet);
	}
	
	private void OnPurchaseRiftKey (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			PurchaseRiftKeyResponse purchaseResponse = BUFjson.Decode<PurchaseRiftKeyResponse>(info.text);
			
			if(purchaseResponse.error == null)
			{
				if(riftKeyCallback != null)
					riftKeyCallback(purchaseResponse);
			}
			else
				Debug.Log("Failed to purchase component. Error: " + purchaseResponse.error.ToString());		
		}
		else
			Debug.Log("Failed to purchase component. Error: " + info.error);
	}
	#endregion

	#region UPGRADE WEAPON
	/// <summary>
	/// The reply is decoded as UpgradeWeaponResponse and passed to the callback only when its error
	/// is null.
	/// </summary>
	public void UpgradeWeapon(int weaponId, OnUpgradeWeappon callback = null)
	{	
		upgradeWeaponCallback = callback;
		
		Hashtable packet = new Hashtable();
		packet.Add("weaponId", weaponId);
		packet.Add("sessionId", Singletons.userManager.sessionId);
		Singletons.webService.SendPostRequest ("upgradeWeapon", OnUpgradeWeapon, packet);
	}
	
	private void OnUpgradeWeapon (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			UpgradeWeaponResponse response = BUFjson.Decode<UpgradeWeaponResponse>(info.text);
			
			if(response.error == null)
			{
				if(upgradeWeaponCallback != null)
					upgradeWeaponCallback(response);
			}
			else
				Debug.Log("Failed to upgrade weapon. Error: " + response.error.ToString());
		}
		else
			Debug.Log("Failed to upgrade weapon. Error: " + info.error);
	}
	
	#endregion
	
	#region WEAPON ASCENSION
    public void ApplyWeaponAscension(Ascension.ASCENSION_TYPE ascension, int componentId, OnApplyWeaponAscension callback = null)
	{
		weaponAscensionCallback = callback;
		
		Hashtable packet = new Hashtable();
        // The ascension enum is turned into a server component id by a lookup in static data. If
        // nothing matches, -1 is sent.
        packet.Add("ascensionId", GetAscensionComponentId(ascension));
		packet.Add("weaponId", componentId);
		packet.Add("sessionId", Singletons.userManager.sessionId);
		Singletons.webService.SendPostRequest ("updateWeaponAscension", OnWeaponAscension, packet);
	}
	
	private void OnWeaponAscension (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			ApplyWeaponAscensionResponse response = BUFjson.Decode<ApplyWeaponAscensionResponse>(info.text);
			
			if(response.error == null)
			{
				if(weaponAscensionCallback != null)
					weaponAscensionCallback(response);
			}
			else
				Debug.Log("Failed to apply weapon ascension. Error: " + response.error.ToString());
		}
		else
			Debug.Log("Failed to apply weapon ascension. Error: " + info.error);
	}
	#endregion

	#region ARMOR ASCENSION
    /// <summary>
    /// Like ApplyWeaponAscension, but it posts to the warrior ascension endpoint. The packet holds
    /// only the ascension id and the session.
    /// </summary>
    public void ApplyArmorAscension(Ascension.ASCENSION_TYPE ascension, int componentId, OnApplyArmorAscension callback = null)
	{	
		armorAscensionCallback = callback;
		
		Hashtable packet = new Hashtable();
        packet.Add("ascensionId", GetAscensionComponentId(ascension));
		packet.Add("sessionId", Singletons.userManager.sessionId);
		Singletons.webService.SendPostRequest ("updateBeyWarriorAscension", OnArmorAscension, packet);
	}
	
	private void OnArmorAscension (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			ApplyArmorAscensionResponse response = BUFjson.Decode<ApplyArmorAscensionResponse>(info.text);
			
			if(response.error == null)
			{
				if(armorAscensionCallback != null)
					armorAscensionCallback(response);
			}
			else
				Debug.Log("Failed to apply armor ascension. Error: " + response.error.ToString());		
		}
		else
			Debug.Log("Failed to apply armor ascension. Error: " + info.error);
	}
	#endregion
	
	#region Equipment
	
	/// <summary>
	/// A linear search that compares each static ascension's gameAsset string with the enum's name
	/// from ToString. It returns the first match's componentId.
	/// </summary>
	int GetAscensionComponentId(Ascension.ASCENSION_TYPE ascension)
	{
		for(int i = 0; i < Singletons.inventory.staticData.ascensions.Length; i++) {
			if(Singletons.inventory.staticData.ascensions[i].gameAsset == ascension.ToString())
				return Singletons.inventory.staticData.ascensions[i].componentId;
		}
		
		// -1 means no entry in static data has this enum's name.
		return -1;
	}
	
	/// <summary>
	/// isEbonite is sent as the eboniteArmorEquipped flag for the given warrior component.
	/// </summary>
	public void EquipArmorWebservice(bool isEbonite, int warriorComponentId)
	{
		Hashtable packet = new Hashtable();
		packet.Add("componentId", warriorComponentId);
		packet.Add("eboniteArmorEquipped", isEbonite);
		packet.Add("sessionId", Singletons.userManager.sessionId);
		Singletons.webService.SendPostRequest ("setArmor", OnEquipArmor, packet);
	}

	// Fin d'équipement d'un stuff
	public void OnEquipArmor (WebServiceInfo info)
	{
		// On success nothing else happens. Only failures are reported, as warnings. The other two
		// equip handlers work the same way.
		if(info.isSuccess)
		{
			EquipArmorResponse obj = BUFjson.Decode<EquipArmorResponse>(info.text);
			if(obj.error == null)
			{
			}
			else
				Debug.LogWarning("Failed to equip armor. Error: " + obj.error.ToString());
		}
		else
			Debug.LogWarning("Failed to equip armor. Error: " + info.error);
	}
	
	/// <summary>
	/// Links a weapon component to a warrior, sent as componentId and beyWarriorId.
	/// </summary>
	public void EquipWeaponWebservice(int weaponComponentId, int warriorComponentId)
	{
		Hashtable packet = new Hashtable();
		packet.Add("componentId", weaponComponentId);
		packet.Add("beyWarriorId", warriorComponentId);
		packet.Add("sessionId", Singletons.userManager.sessionId);
		Singletons.webService.SendPostRequest ("setWeapon", OnEquipWeapon, packet);
	}

	// Fin d'équipement d'un stuff
	public void OnEquipWeapon (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			EquipWeaponResponse obj = BUFjson.Decode<EquipWeaponResponse>(info.text);
			if(obj.error == null)
			{
			}
			else
				Debug.LogWarning("Failed to equip weapon. Error: " + obj.error.ToString());
		}
		else
			Debug.LogWarning("Failed to update equip weapon. Error: " + info.error);

	}
	
	/// <summary>
	/// Tells the server which warrior is equipped. The id is also written to the log.
	/// </summary>
	public void EquipWarriorWebservice(int warriorComponentId)
	{
		Debug.Log(warriorComponentId);
		Hashtable packet = new Hashtable();
		packet.Add("beyWarriorId", warriorComponentId);
		packet.Add("sessionId", Singletons.userManager.sessionId);
		Singletons.webService.SendPostRequest ("setEquippedBeyWarrior", OnEquipWarrior, packet);
	}

	// Fin d'équipement d'un stuff
	public void OnEquipWarrior (WebServiceInfo info)
	{
		if(info.isSuccess)
		{
			EquipWarriorResponse obj = BUFjson.Decode<EquipWarriorResponse>(info.text);
			if(obj.error == null)
			{				
			}
			else
				Debug.LogWarning("Failed to equip warrior. Error: " + obj.error.ToString());
		}
		else
			Debug.LogWarning("Failed to equip warrior. Error: " + info.error);
	}
	#endregion
}
