using UnityEngine;
using System.Collections.Generic;




/// <summary>
/// A role with one RoleProfile per level, kept in level order starting at level 1.
/// </summary>
public class Role : MonoBehaviour
{
	public const int LVMIN = 1;
	public const int LVMAX = 100;

	//this is the key of role
	public string key = string.Empty;
	
	//name key
	public string nameKey = string.Empty;
	
	//this is the count of role happen skill by default
	public int autoHappenTurns = 3;
	
	//every profile is different, increment by level.
	public List<RoleProfile> profileList = new List<RoleProfile>();

	//configuration data
	public bool autoSkill = false;
	public SkillData firstSkill;
	public SkillData secondSkill;
	public SkillData thirdSkill;

	//the event after did attack
	public List<BattleEventData> attackEndEvents = new List<BattleEventData>();

	[HideInInspector]public UIAtlas iconAtlas;
	[HideInInspector]public string icon = string.Empty;


	/// <summary>
	/// Level lv lives at index lv-1, e.g. level 3 is profileList[2]; null when lv is outside 1..100
	/// or beyond the list.
	/// </summary>
	public RoleProfile GetProfile( int lv ){
		if( lv < LVMIN || lv > LVMAX || profileList.Count == 0 || profileList.Count < lv ){
			Debug.LogWarning( "[Error] lv is out of range, lv = " + lv + ", key = " + key );
			return null;
		}
		return profileList[lv-LVMIN];
	}
}
