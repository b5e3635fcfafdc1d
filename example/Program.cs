/*
 * Main builds each scene through Scene, runs frames with Engine.Run where animations, tweens or
 * timed callbacks must advance, and prints one numbered line per feature. The map must be switched
 * to before its node objects are counted, and the mission param must be set before the NPC's
 * mission state is read. Everything printed is read back from shared singletons such as
 * UserManager, BaseMenu and UITipInPanel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Plays Unity's part: builds the scenes, runs frames through the stand-in's loop, and sets off
/// each job once, as the game's other scripts would, printing what came back.
/// </summary>
public static class Program {

	public static void Main(){
		NPCProfile npc;
		// The map holds node 0 with typeId 1 and hashId 7, which is the NPC, and node 1, which has
		// typeId 0 and so stays empty.
		MapData map = Scene.Map( out npc );
		NodeData npcNode = map.nodes[0];
		// SwitchToMap instantiates a prefab only for node 0, because it skips node 1 for its
		// typeId of 0.
		GlobalManager.mapMgr.SwitchToMap( map );
		ProfileManager npcMgr = npc.transform.parent.GetComponent<ProfileManager>();
		Profile p;
		NPCProfile found;
		// Scene never gives any profile hashId 8. The same p receives the result of both
		// GetProfile calls.
		Console.WriteLine( "1. profiles: GetProfile(7) " + npcMgr.GetProfile( 7, out p ) + " " + p + ", GetProfile<NPCProfile>(7) "
			+ npcMgr.GetProfile<NPCProfile>( 7, out found ) + ", GetProfile(8) " + npcMgr.GetProfile( 8, out p )
			+ "; Encounter(node) " + found.Encounter( npcNode ) + ", Encounter(node, node) " + found.Encounter( npcNode, npcNode )
			+ "; the map shows " + GlobalManager.mapMgr.GetNodeObjects().Count + " node object" );

		// Scene builds the slime with levels 1 to 3 at 50 health per level, so level 2 holds 100.
		// No role has the key bat, and level 4 lies past the three that were built.
		RoleManager roleMgr = Scene.Roles();
		roleMgr.Hash();
		Role role = roleMgr.GetRole( "slime" );
		Console.WriteLine( "2. roles: GetRole(slime) " + role.key + ", level 2 health " + role.GetProfile( 2 ).health
			+ ", GetRole(bat) is null " + ( roleMgr.GetRole( "bat" ) == null ) + ", GetProfile(4) is null " + ( role.GetProfile( 4 ) == null ) );
		Console.WriteLine( "3. level-up price: to level 5 at 100 costs " + RoleManager.CalculatePayForLvUp( 5, 100 ) );
		// The list is copied so that reversing it leaves role.profileList as it was. Reversing
		// gives 3,2,1, which Sort then puts back in order using RoleProfile's own ordering, since
		// no comparer is passed.
		List<RoleProfile> levels = new List<RoleProfile>( role.profileList );
		levels.Reverse();
		levels.Sort();
		levels[0].weapon.key = "sword";
		RoleProfile copy = levels[0].Clone();
		Console.WriteLine( "4. role profile: sorted from 3,2,1 to " + levels[0].level + "," + levels[1].level + "," + levels[2].level
			+ "; clone's weapon " + copy.weapon.key + ", head is null " + ( copy.head == null ) + "; level 3: " + levels[2].GetMonsterInfo().Replace( "\n", ", " ) );

		UserPrefs prefs = MonoSingleton<UserManager>.Instance.userPrefs;
		prefs.SetInt( npc.missionParam, 4 );
		Console.Write( "5. mission: trigger " + npc.isMissionTrigger + ", finished at 4 " + npc.isFinishedMission );
		prefs.SetInt( npc.missionParam, 5 );
		Console.Write( ", at 5 " + npc.isFinishedMission );
		npc.CleanMissionParam();
		Console.WriteLine( ", after CleanMissionParam " + prefs.GetInt( npc.missionParam ) );

		// This puts back the value 5 that CleanMissionParam was just called to clear.
		prefs.SetInt( npc.missionParam, 5 );
		// This adds one end event for each of the 16 Events members, None included, each with
		// valInt 2. Every one takes the string Red except ShowHUDText, which takes k199.
		foreach( NPCMissionEndEvent.Events e in Enum.GetValues( typeof(NPCMissionEndEvent.Events) ) ){
			npc.missionEndEvents.Add( Scene.End( e, 2, e == NPCMissionEndEvent.Events.ShowHUDText ? "k199" : "Red" ) );
		}
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetDoorKey, 3, "Rune" ) );
		npc.missionEndEvents.Add( Scene.End( NPCMissionEndEvent.Events.GetGold, 0 ) );
		npc.ProcessMissionEndEvents( npcNode );
		UserManager user = MonoSingleton<UserManager>.Instance;
		// The first tip label found under UITipInPanel is the earliest one that Add placed there.
		Console.WriteLine( "6. mission end, every event once, then 3 runes and 0 gold: gold " + user.gold + ", exp " + user.exp + ", diamonds " + user.diamond
			+ ", red keys " + user.itemMgr.itemNumbers[3] + ", runes " + prefs.GetInt( "[Rune]" ) + ", role panel red " + BaseMenu.Instance.redLabel.text
			+ " blue " + BaseMenu.Instance.blueLabel.text + ", bag " + string.Join( " ", user.bag ) + ", tip \""
			+ MonoSingleton<UITipInPanel>.Instance.GetComponentInChildren<UILabel>().text + "\", mission param " + prefs.GetInt( npc.missionParam )
			+ "; the NPC's node " + npcNode.typeId + "/" + npcNode.hashId + ", the reloaded map shows " + GlobalManager.mapMgr.GetNodeObjects().Count );

		RoleAnimInMap walk = Scene.Walker();
		walk.SetState( RoleAnimInMap.MOVE, RoleAnimInMap.LEFT );
		Console.Write( "7. walking: SetState(MOVE, LEFT) " + walk.animState );
		walk.direction = RoleAnimInMap.RIGHT;
		Console.Write( ", direction = RIGHT " + walk.animState );
		walk.animType = RoleAnimInMap.IDLE;
		Console.Write( ", animType = IDLE " + walk.animState );
		// Disabling the object clears the stub Animator's int parameters.
		walk.gameObject.SetActive( false );
		walk.gameObject.SetActive( true );
		Console.WriteLine( ", after disable and enable " + walk.animState );

		RoleAnimInRoom hero = Scene.Hero( true );
		SkeletonAnimation fx = hero.all[0].fx;
		// Scene.Hero has already run one frame, so Start has run.
		Console.WriteLine( "8. battle: after Start state " + hero.state + ", playing " + hero.skeletonAnim.state.GetCurrent( 0 ).Animation.Name + ", skill fx shown " + fx.gameObject.activeSelf );
		List<string> heard = new List<string>();
		Spine.AnimationState.EventDelegate listen = delegate( Spine.AnimationState s, int track, Spine.Event e ){ heard.Add( e.Name + "@" + Time.time.ToString( "F2" ) ); };
		hero.AddEvent( listen );
		hero.onAttackFinished = delegate { heard.Add( "attack done@" + Time.time.ToString( "F2" ) ); };
		hero.onWoundFinished = delegate { heard.Add( "wound done@" + Time.time.ToString( "F2" ) + " " + hero.state ); };
		hero.onSkillFinished = delegate { heard.Add( "skill done@" + Time.time.ToString( "F2" ) + " " + hero.state ); };
		hero.PlayAttack();
		// Each Run(0.5f) is 50 frames of 0.01 s. At 2x, the 0.6 s attack clip lasts 0.3 s, and its
		// hit event, at 0.3 s on the timeline, comes 0.15 s in.
		Engine.Run( 0.5f );
		hero.RemoveEvent( listen );
		hero.PlayAttack();
		Engine.Run( 0.5f );
		hero.PlayWound();
		Engine.Run( 0.5f );
		Console.WriteLine( "   PlayAttack at 2x twice, listening the first time, then PlayWound: " + string.Join( ", ", heard ) + "; state " + hero.state );
		heard.Clear();
		// At 2x, the 0.8 s skill clip lasts 0.4 s, while the 1.2 s fx clip outlasts it. heard[0]
		// is the first entry recorded since the Clear.
		hero.PlaySkill( 0 );
		Console.Write( "   PlaySkill at 2x: state " + hero.state + ", fx shown " + fx.gameObject.activeSelf );
		Engine.Run( 1f );
		Console.WriteLine( "; " + heard[0] + ", then state " + hero.state + ", fx shown " + fx.gameObject.activeSelf );

		// The slot is the hero's parent, which also holds buff_token. FindChild only looks at
		// direct children.
		Transform slot = hero.transform.parent;
		hero.ShowBuffToken( false );
		Console.Write( "9. effects: buff token shown " + slot.FindChild( "buff_token" ).gameObject.activeSelf );
		hero.PunchPosition( true );
		// The slot's position is read 0.05 s in and again 0.2 s after the punch.
		Engine.Run( 0.05f );
		Console.Write( "; punch at 0.05 s " + slot.localPosition );
		Engine.Run( 0.15f );
		Console.WriteLine( ", after it " + slot.localPosition );
		Material mat = hero.skeletonAnim.renderer.sharedMaterial;
		hero.Wound();
		// BattleManager holds the two shaders that the flash swaps between. This prints the
		// material's shader after Wound and then after each of five 0.1 s steps.
		Console.Write( "   Wound flash every 0.1 s: " + mat.shader.name );
		for (int i = 0; i < 5; i++) {
			Engine.Run( 0.1f );
			Console.Write( " | " + mat.shader.name );
		}
		Console.WriteLine();
	}
}
