/*
 * Holds the configuration of a map NPC and applies its mission rewards. Mission progress is an
 * integer kept in the user prefs under the key in missionParam. A non-empty key makes the NPC a
 * mission trigger, the NPC counts as finished once that value reaches needMissionParam, and
 * CleanMissionParam resets it to zero. ProcessMissionEndEvents walks missionEndEvents in list
 * order, granting currency, keys, stats or bag items through the UserManager singleton, and can
 * remove the NPC from the node it stands in.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCProfile : Profile {

	public NPCTriggerType tiggerType;
	public int missionId;
	public int unlockMissionDialogId;
	public int pickUpMissionDialogId;
	public int finishMissionDialogId;
	public int itemId;
	public int itemNeed = 1;
	public int storyDialogId;
	public int normalDialogId;
	public bool costDiamondToFinish; 
	public int costDiamondAmount = 100;
	
	public int getMissionDialogId;
	
	public float darkShopAppearOdd;
	public int shopId;

	/// <summary>
	/// Threshold for isFinishedMission: with the default 5, a stored count of 4 is unfinished and a
	/// count of 5 or more is finished.
	/// </summary>
	public int needMissionParam = 5;
	public string missionParam = string.Empty;
	public List<NPCMissionEndEvent> missionEndEvents = new List<NPCMissionEndEvent>();
	static Dictionary<string, int> mission_param_table;

	public string dialog = string.Empty;

	//building
	public SetBuildingAsWay sbaw = new SetBuildingAsWay();

	public bool isFinishedMission{
		get{ 
			return MonoSingleton<UserManager>.Instance.userPrefs.GetInt( missionParam ) >= needMissionParam;
		}
	}

	public bool isMissionTrigger {
		get{ 
			return !string.IsNullOrEmpty( missionParam );
		}
	}

	/// <summary>
	/// Returns false, where the base two-node overload returns true.
	/// </summary>
	public override bool Encounter( NodeData stayIn, NodeData wantTo ){
		return false;
	}

	/// <summary>
	/// Does nothing for an NPC that is not a mission trigger.
	/// </summary>
	public void CleanMissionParam(){
		if( isMissionTrigger ){
			MonoSingleton<UserManager>.Instance.userPrefs.SetInt( missionParam, 0 );
		}
	}

	public void ProcessMissionEndEvents( NodeData npcStayIn ){
		
		// Set by Disappear. The map switch waits until after the loop, so events listed after
		// Disappear still run.
		bool shouldExit = false;
		
		NPCMissionEndEvent eEvent = null;
		for ( int i = 0, max = missionEndEvents.Count; i < max; i++ ) {
			eEvent = missionEndEvents[i];
			switch( eEvent.eventType ){
				
			case NPCMissionEndEvent.Events.None:
				break;
			// Zeroes both ids of the node the NPC stands in, then defers the map switch through
			// shouldExit.
			case NPCMissionEndEvent.Events.Disappear:
				npcStayIn.typeId = 0;
				npcStayIn.hashId = 0;
				shouldExit = true;
				break;
			case NPCMissionEndEvent.Events.CleanParam:
				CleanMissionParam();
				break;
				
			case NPCMissionEndEvent.Events.GetGold:
				// Currency rewards apply only for a positive valInt; zero or negative amounts are
				// skipped.
				if( eEvent.valInt > 0 )
					MonoSingleton<UserManager>.Instance.UpdateGold( eEvent.valInt );
				break;
			case NPCMissionEndEvent.Events.GetExp:
				if( eEvent.valInt > 0 )
					MonoSingleton<UserManager>.Instance.UpdateExp( eEvent.valInt );
				break;
			case NPCMissionEndEvent.Events.GetDiamond:
				if( eEvent.valInt > 0 )
					MonoSingleton<UserManager>.Instance.UpdateDiamond( eEvent.valInt );
				break;
			case NPCMissionEndEvent.Events.GetDoorKey:
				if( eEvent.valInt > 0 ){
					// valString picks the key colour; any string other than the four handled here
					// grants nothing.
					switch( eEvent.valString ){
					case "Red":
						MonoSingleton<UserManager>.Instance.itemMgr.UpdateItemNumber( 3, eEvent.valInt );
						break;
					case "Blue":
						MonoSingleton<UserManager>.Instance.itemMgr.UpdateItemNumber( 1, eEvent.valInt );
						break;
					case "Yellow":
						MonoSingleton<UserManager>.Instance.itemMgr.UpdateItemNumber( 2, eEvent.valInt );
						break;
					case "Rune":
						// The rune count is a plain prefs counter: a stored 2 plus a valInt of 3
						// writes back 5.
						int oldNumber = MonoSingleton<UserManager>.Instance.userPrefs.GetInt( "[Rune]" );
						oldNumber += eEvent.valInt;
						MonoSingleton<UserManager>.Instance.userPrefs.SetInt( "[Rune]", oldNumber );
						break;
					default:
						break;
					}
				}
				break;
			case NPCMissionEndEvent.Events.GetItem:
				break;
				
			case NPCMissionEndEvent.Events.ATKUp:
				// Each ATKUp adds a flat 10 to red on the role profile, then refreshes the role
				// panel so the change shows.
				MonoSingleton<UserManager>.Instance.GetRoleProfile().red += 10; 
				BaseMenu.Instance.UpdateRolePanel();
				break;
				
			// Same as ATKUp, but adds to blue.
			case NPCMissionEndEvent.Events.DEFUp:
				MonoSingleton<UserManager>.Instance.GetRoleProfile().blue += 10; 
				BaseMenu.Instance.UpdateRolePanel();
				break;
				
				
			case NPCMissionEndEvent.Events.GetBingZhui:
				// Each of these weapon events puts one bag entry with a fixed key and a count of
				// 1.
				StringPairInt bingzhui = new StringPairInt();
				bingzhui.key = "bingzhui";
				bingzhui.val = 1;
				MonoSingleton<UserManager>.Instance.PutInBag( bingzhui );
				break;
				
			case NPCMissionEndEvent.Events.GetBingQiang:
				StringPairInt bingqiang = new StringPairInt();
				bingqiang.key = "bingqiang";
				bingqiang.val = 1;
				MonoSingleton<UserManager>.Instance.PutInBag( bingqiang );
				break;
				
			case NPCMissionEndEvent.Events.GetShungGun:
				StringPairInt shuanggun = new StringPairInt();
				shuanggun.key = "shuanggun";
				shuanggun.val = 1;
				MonoSingleton<UserManager>.Instance.PutInBag( shuanggun );
				break;
				
			case NPCMissionEndEvent.Events.GetJuFu:
				StringPairInt jufu = new StringPairInt();
				jufu.key = "jufu";
				jufu.val = 1;
				MonoSingleton<UserManager>.Instance.PutInBag( jufu );
				break;
				
			case NPCMissionEndEvent.Events.GetMoLongJuRen:
				StringPairInt juren = new StringPairInt();
				juren.key = "juren";
				juren.val = 1;
				MonoSingleton<UserManager>.Instance.PutInBag( juren );
				break;
				
			case NPCMissionEndEvent.Events.ShowHUDText:
				// valString is a localization key; its translation is shown in yellow.
				MonoSingleton<UITipInPanel>.Instance.Add( Localization.Get( eEvent.valString), Color.yellow );
				break;
				
			default:
				break;
			}
		}
		
		// Runs once after all events, however many Disappear entries there were.
		if( shouldExit ){
			GlobalManager.mapMgr.SwitchToMap( MapData.current );
		}
	}
}
