/*
 * Describes one level of a role: its stats, equipment slots and skills, stored as key and count
 * pairs. Clone copies all of these into fresh objects.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StringPairInt{

	public int val;
	public string key = string.Empty;

	public static bool IsNullOrEmpty( StringPairInt spi ){
		return ( spi ==null ) || ( string.IsNullOrEmpty( spi.key ) );
	}
}

[System.Serializable]
public class RoleProfile : System.IComparable<RoleProfile> {
	
	public int level = 1;
	public int buy;
	public int health;
	public int damage;
	public int defence;
	public int experience;
	public StringPairInt head = new StringPairInt();
	public StringPairInt weapon = new StringPairInt();
	public StringPairInt cuirass = new StringPairInt();
	public List<StringPairInt> skillList = new List<StringPairInt>();
	public int red;
	public int blue;

	public string GetMonsterInfo(){
		// Builds three lines of localized label and value: health, damage and defence.
		return Localization.Get("k201") + ":" + health +
			"\n" + Localization.Get("k199") + ":" + damage +
			"\n" + Localization.Get("k202") + ":" + defence;
	}

	public int CompareTo (RoleProfile other)
	{
		// Sorting a list of profiles orders them by ascending level.
		return level.CompareTo( other.level );
	}

	public RoleProfile Clone(){
		RoleProfile rp = new RoleProfile();

		rp.level = level;
		rp.buy = buy;
		rp.health = health;
		rp.damage = damage;
		rp.defence = defence;
		rp.experience = experience;

		StringPairInt sp = null;	
		// An empty slot is copied as null rather than as an empty pair; for example, a head with
		// an empty key leaves rp.head null.
		if( !StringPairInt.IsNullOrEmpty( head ) ){
			sp = new StringPairInt();
			sp.key = head.key;
			sp.val = head.val;
		}
		rp.head = sp;

		sp = null;
		if( !StringPairInt.IsNullOrEmpty( weapon ) ){
			sp = new StringPairInt();
			sp.key = weapon.key;
			sp.val = weapon.val;
		}
		rp.weapon = sp;

		sp = null;
		if( !StringPairInt.IsNullOrEmpty( cuirass ) ){
			sp = new StringPairInt();
			sp.key = cuirass.key;
			sp.val = cuirass.val;
		}
		rp.cuirass = sp;

		sp = null;
		rp.red = red;
		rp.blue = blue;

		// Skills with a null or empty key are dropped, so the clone's list can be shorter than the
		// source's.
		for (int i = 0, max = skillList.Count; i < max; i++) {
			sp = skillList[i];
			if( !StringPairInt.IsNullOrEmpty(sp) ){
				StringPairInt tempSkill = new StringPairInt();
				tempSkill.key = sp.key;
				tempSkill.val = sp.val;
				rp.skillList.Add( tempSkill );
			}
		}
		return rp;
	}
}
