/*
 * Buffers permanent pickups until SendShrineUpdate posts them with gold, checkpoint, health and
 * storm tokens: components by id, type and level, and armors by warrior id. For guests, each
 * component pickup also goes to the level manager's temporary unlocks, and shrine saves do
 * nothing. The pending lists are handed to the request and replaced by empty ones. OnShrineUpdate
 * mirrors a successful save into the local SaveGame, or on any error puts the batch back in front
 * so the next shrine sends it again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

// On "ItemManager": keeps the permanent pickups collected since the last save and sends them with the progress when a shrine is used
public class ShrineManager : MonoBehaviour
{
	private List<UnlockedComponent> components = new List<UnlockedComponent>();
	private List<int> eboniteArmors = new List<int>();

	public void CollectWeapon(int _componentId, bool _fromLevel)
	{
		Collect(_componentId, UserManager.NAME_WEAPON, _fromLevel);
	}

	public void CollectArmor(int _warriorId)
	{
		eboniteArmors.Add(_warriorId);
	}

	public void CollectAscension(int _componentId)
	{
		Collect(_componentId, UserManager.NAME_ASCENSION, true);
	}

	public void CollectHealthUpgrade(int _componentId)
	{
		Collect(_componentId, UserManager.NAME_HEALTH_UPGRADE, true);
	}

	public void CollectStormUpgrade(int _componentId)
	{
		Collect(_componentId, UserManager.NAME_STORM_TOKEN_UPGRADE, true);
	}

	private void Collect(int _componentId, string _type, bool _fromLevel)
	{
		UnlockedComponent component = UnlockedComponent.New();
		component.componentId = _componentId;
		component.type = _type;
		// -1 marks a component with no level: only CollectWeapon with _fromLevel false gives it,
		// and the other collectors always use the current level.
		component.levelUnlocked = _fromLevel ? Singletons.levelManager.GetCurrentLevelNumber() : -1;
		components.Add(component);

		// a guest's pickups are only remembered for this session
		if (!Singletons.gameManager.isRegister)
			Singletons.levelManager.AddTempUnlockComponent(_componentId, component.levelUnlocked);
	}

	public void SendShrineUpdate(int _shrineIndex)
	{
		// a guest has nothing on the server
		if (!Singletons.gameManager.isRegister)
			return;

		// The batch is detached before the request, so pickups made while waiting fill the new
		// lists and are neither sent twice nor dropped.
		List<UnlockedComponent> sentComponents = components;
		List<int> sentArmors = eboniteArmors;
		components = new List<UnlockedComponent>();
		eboniteArmors = new List<int>();

		ShrineSaveData data = ShrineSaveData.New();
		data.gold = Singletons.inventory.currentMoney;
		// Level number and shrine index are joined by a dash, e.g. level 3 with shrine 2 gives
		// "3-2".
		data.lastCheckPoint = Singletons.levelManager.GetCurrentLevelNumber() + "-" + _shrineIndex;
		data.currentHealth = (int)Singletons.player.currentHealth;
		data.stormToken = Singletons.inventory.stormTokenCurrent;
		data.eboniteArmorsUnlocked = sentArmors.ToArray();
		data.inventory = new ShrineInventoryData[sentComponents.Count];
		for (int i = 0; i < sentComponents.Count; i++)
		{
			data.inventory[i] = new ShrineInventoryData();
			data.inventory[i].componentId = sentComponents[i].componentId;
			data.inventory[i].levelUnlocked = sentComponents[i].levelUnlocked;
		}

		Hashtable packet = new Hashtable();
		packet.Add("sessionId", Singletons.userManager.sessionId);
		// IncludeFields makes System.Text.Json write public fields, which it otherwise skips.
		packet.Add("data", JsonSerializer.Serialize(data, new JsonSerializerOptions { IncludeFields = true }));
		Singletons.webService.SendPostRequest("shrineUpdate", delegate(WebServiceInfo info) { OnShrineUpdate(info, data, sentComponents, sentArmors); }, packet);
	}

	private void OnShrineUpdate(WebServiceInfo info, ShrineSaveData data, List<UnlockedComponent> sentComponents, List<int> sentArmors)
	{
		string error = info.error;
		if (info.isSuccess)
		{
			ShrineSaveResponse response = BUFjson.Decode<ShrineSaveResponse>(info.text);
			if (response.error == null)
			{
				SaveLocally(data, sentComponents);
				return;
			}
			error = response.error.ToString();
		}

		// not saved: send these again with the next save
		Debug.Log("Failed to save at the shrine. Error: " + error);
		// Inserting at index 0 keeps the failed batch ahead of anything collected since, so the
		// order of collection holds.
		components.InsertRange(0, sentComponents);
		eboniteArmors.InsertRange(0, sentArmors);
	}

	// the server has the save: mirror it in the local save game
	private void SaveLocally(ShrineSaveData data, List<UnlockedComponent> sentComponents)
	{
		SaveGame saveGame = Singletons.userManager.saveGame;
		if (saveGame == null)
			return;

		saveGame.lastCheckPoint = data.lastCheckPoint;
		saveGame.currentHealth = data.currentHealth;
		saveGame.stormToken = data.stormToken;

		// The saved array cannot grow, so it is copied into a list, extended and turned back into
		// an array.
		List<UnlockedComponent> unlockedComponents = new List<UnlockedComponent>(saveGame.unlockedComponents);
		unlockedComponents.AddRange(sentComponents);
		saveGame.unlockedComponents = unlockedComponents.ToArray();

		foreach (BeyWarriorConfig config in saveGame.beyWarriorConfigs)
		{
			if (System.Array.IndexOf(data.eboniteArmorsUnlocked, config.beyWarriorId) != -1)
				config.eboniteArmorUnlocked = true;
		}
	}
}
