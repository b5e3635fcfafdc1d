/*
 * Tests the map side. ProfileManager indexes child profiles by hashId. NPCProfile reads and clears
 * its mission progress in the user's prefs. ProcessMissionEndEvents turns a list of end events
 * into rewards, updates to the interface and removal of the NPC's node. Scene.Map builds a map
 * holding one NPC with hashId 7, and the checks read the UserManager singleton, its prefs and the
 * menus before and after.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

//the stand-ins' clock and object list are static
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// ShopProfile adds nothing to Profile; it only supplies a second profile type that can share a
/// hashId with an NPC.
/// </summary>
public class ShopProfile : Profile {
}

public class MapTests {

	[Fact]
	public void ProfilesOnTheMapAreFoundByHashId(){
		NPCProfile npc;
		Scene.Map( out npc );
		ProfileManager pm = npc.transform.parent.GetComponent<ProfileManager>();
		// HashProfiles is called before any lookup; 7 is then found through both the plain and the
		// typed getter, and 8 is missed.
		pm.HashProfiles();
		Profile p;
		NPCProfile found;
		Assert.True( pm.GetProfile( 7, out p ) && pm.GetProfile<NPCProfile>( 7, out found ) && found == npc );
		Assert.False( pm.GetProfile( 8, out p ) );
		Assert.Single( pm.GetProfileList() );
		// Encounter with one node returns true here, and ToString prints prefab.name only while a
		// prefab is set.
		Assert.True( npc.Encounter( new NodeData() ) );
		Assert.Equal( "[hashId=7, name=OldMan, prefab.name=OldManPrefab]", npc.ToString() );
		npc.prefab = null;
		Assert.Equal( "[hashId=7, name=OldMan]", npc.ToString() );
	}

	[Fact]
	public void GetProfileOfATypeStopsAtTheFirstHashMatch(){
		// The shop and the NPC share hashId 7 and the shop is added first, so the typed lookup
		// fails: it takes the first hash match and then checks its type, without searching
		// further.
		ProfileManager pm = new GameObject( "Mixed" ).AddComponent<ProfileManager>();
		Scene.Add<ShopProfile>( "Shop", pm.transform ).hashId = 7;
		Scene.Add<NPCProfile>( "OldMan", pm.transform ).hashId = 7;
		pm.HashProfiles();
		NPCProfile found;
		Assert.False( pm.GetProfile<NPCProfile>( 7, out found ) );
	}

	[Fact]
	public void MissionProgressIsReadFromUserPrefs(){
		NPCProfile npc;
		Scene.Map( out npc );
		UserPrefs prefs = MonoSingleton<UserManager>.Instance.userPrefs;
		// The mission counts as finished at 5 but not at 4.
		prefs.SetInt( npc.missionParam, 4 );
		Assert.False( npc.isFinishedMission );
		prefs.SetInt( npc.missionParam, 5 );
		Assert.True( npc.isFinishedMission && npc.isMissionTrigger );
		// After clearing, the stored value reads 0 and the two-node Encounter returns false; an
		// empty missionParam means no mission trigger.
		npc.CleanMissionParam();
		Assert.Equal( 0, prefs.GetInt( npc.missionParam ) );
		Assert.False( npc.Encounter( new NodeData(), new NodeData() ) );
		npc.missionParam = string.Empty;
		Assert.False( npc.isMissionTrigger );
	}

	[Fact]
	public void MissionEndGrantsEachRewardAndTheReloadedMapLosesTheNpc(){
		NPCProfile npc;
		MapData map = Scene.Map( out npc );
		// Switching to the map puts the single NPC node in the node-object list, and that list is
		// empty once the mission ends.
		GlobalManager.mapMgr.SwitchToMap( map );
		Assert.Single( GlobalManager.mapMgr.GetNodeObjects() );
		UserManager user = MonoSingleton<UserManager>.Instance;
		// Snapshots are taken first, so each reward is checked as a difference whatever totals the
		// user started with.
		int[] before = { user.gold, user.exp, user.diamond, user.userPrefs.GetInt( "[Rune]" ), user.GetRoleProfile().red, user.GetRoleProfile().blue };
		Dictionary<int, int> keys = new Dictionary<int, int>( user.itemMgr.itemNumbers );
		Dictionary<string, int> bag = new Dictionary<string, int>( user.bag );
		//Disappear first: the rewards after it are granted all the same
		foreach( NPCMissionEndEvent.Events e in System.Enum.GetValues( typeof(NPCMissionEndEvent.Events) ) ){
			// Every event kind is added once with amount 2 and parameter 'Blue', except the HUD
			// text, which gets 'k202'; three more door keys follow.
			npc.missionEndEvents.Add( Scene.End( e, 2, e == NPCMissionEndEvent.Events.ShowHUDText ? "k202" : "Blue" ) );
		}
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetDoorKey, 1, "Red" ) );
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetDoorKey, 3, "Yellow" ) );
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetDoorKey, 4, "Rune" ) );
		user.userPrefs.SetInt( npc.missionParam, 5 );
		npc.ProcessMissionEndEvents( map.nodes[0] );

		int[] after = { user.gold, user.exp, user.diamond, user.userPrefs.GetInt( "[Rune]" ), user.GetRoleProfile().red, user.GetRoleProfile().blue };
		// Gold, exp and diamond each rise by the amount 2, the Rune key of 4 adds 4 to '[Rune]',
		// and red and blue each rise by 10.
		Assert.Equal( new[]{ 2, 2, 2, 4, 10, 10 }, System.Linq.Enumerable.Zip( after, before, ( a, b ) => a - b ) );
		// Item ids 3, 1 and 2 rise by 1, 2 and 3, matching the Red 1, Blue 2 and Yellow 3 door
		// keys.
		foreach( KeyValuePair<int, int> key in new Dictionary<int, int>{ { 3, 1 }, { 1, 2 }, { 2, 3 } } ){
			int old;
			keys.TryGetValue( key.Key, out old );
			Assert.Equal( old + key.Value, user.itemMgr.itemNumbers[key.Key] );
		}
		// The menu labels show the new red and blue totals.
		Assert.Equal( after[4] + "/" + after[5], BaseMenu.Instance.redLabel.text + "/" + BaseMenu.Instance.blueLabel.text );
		// Each of these five weapons gains exactly one in the bag.
		foreach( string weapon in new[]{ "bingzhui", "bingqiang", "shuanggun", "jufu", "juren" } ){
			int old;
			bag.TryGetValue( weapon, out old );
			Assert.Equal( old + 1, user.bag[weapon] );
		}
		UILabel[] tips = MonoSingleton<UITipInPanel>.Instance.GetComponentsInChildren<UILabel>();
		Assert.Equal( "defence", tips[tips.Length - 1].text );
		Assert.Equal( Color.yellow, tips[tips.Length - 1].color );
		// Afterwards progress is cleared, the node's typeId and hashId sum to 0, the current map
		// is still this one and the NPC's node object is gone.
		Assert.Equal( 0, user.userPrefs.GetInt( npc.missionParam ) );
		Assert.Equal( 0, map.nodes[0].typeId + map.nodes[0].hashId );
		Assert.Same( map, MapData.current );
		Assert.Empty( GlobalManager.mapMgr.GetNodeObjects() );
	}

	[Fact]
	public void RewardsOfZeroOrLessAndUnknownKeyColoursGrantNothing(){
		NPCProfile npc;
		Scene.Map( out npc );
		UserManager user = MonoSingleton<UserManager>.Instance;
		int[] before = { user.gold, user.exp, user.diamond };
		Dictionary<int, int> keys = new Dictionary<int, int>( user.itemMgr.itemNumbers );
		// Amounts of 0 or below and the 'Green' colour are expected to leave gold, exp, diamond
		// and every key count unchanged.
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetGold, -5 ) );
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetExp, 0 ) );
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetDiamond, -1 ) );
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetDoorKey, 0, "Red" ) );
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetDoorKey, 2, "Green" ) );
		npc.ProcessMissionEndEvents( new NodeData() );
		Assert.Equal( before, new[]{ user.gold, user.exp, user.diamond } );
		Assert.Equal( keys, user.itemMgr.itemNumbers );
	}
}
