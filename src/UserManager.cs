using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Saved ints by key; a key never set reads 0.
/// </summary>
public class UserPrefs {

	Dictionary<string, int> ints = new Dictionary<string, int>();

	public int GetInt( string key ){
		int val;
		ints.TryGetValue( key, out val );
		return val;
	}

	public void SetInt( string key, int val ){
		ints[key] = val;
	}
}

public class ItemManager {

	//item id to count
	public Dictionary<int, int> itemNumbers = new Dictionary<int, int>();

	public void UpdateItemNumber( int itemId, int amount ){
		int old;
		itemNumbers.TryGetValue( itemId, out old );
		itemNumbers[itemId] = old + amount;
	}
}

/// <summary>
/// The player: purse, items, bag, saved ints and the player's own role profile.
/// </summary>
public class UserManager : MonoSingleton<UserManager> {

	public UserPrefs userPrefs = new UserPrefs();
	public ItemManager itemMgr = new ItemManager();
	public int gold;
	public int exp;
	public int diamond;
	//bag key to count
	public Dictionary<string, int> bag = new Dictionary<string, int>();
	RoleProfile roleProfile = new RoleProfile();

	public void UpdateGold( int amount ){
		gold += amount;
	}

	public void UpdateExp( int amount ){
		exp += amount;
	}

	public void UpdateDiamond( int amount ){
		diamond += amount;
	}

	public RoleProfile GetRoleProfile(){
		return roleProfile;
	}

	public void PutInBag( StringPairInt spi ){
		int old;
		bag.TryGetValue( spi.key, out old );
		bag[spi.key] = old + spi.val;
	}
}
