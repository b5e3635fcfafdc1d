using UnityEngine;

/// <summary>
/// What the scenes would hold, built as Unity loads them: objects with the values set in the
/// inspector and placeholder art; a manager is added once what it looks for when it wakes is there.
/// </summary>
public static class Scene {

	public static T Add<T>( string name, Transform parent ) where T : Component, new() {
		GameObject go = new GameObject( name );
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	public static NPCMissionEndEvent End( NPCMissionEndEvent.Events type, int valInt = 0, string valString = "" ){
		NPCMissionEndEvent e = new NPCMissionEndEvent();
		e.eventType = type;
		e.valInt = valInt;
		e.valString = valString;
		return e;
	}

	/// <summary>
	/// The menu, and a map whose first node holds the NPC: hashId 7 under the ProfileManager of type 1.
	/// </summary>
	public static MapData Map( out NPCProfile npc ){
		BaseMenu menu = new GameObject( "BaseMenu" ).AddComponent<BaseMenu>();
		menu.redLabel = Add<UILabel>( "red", menu.transform );
		menu.blueLabel = Add<UILabel>( "blue", menu.transform );
		GameObject map = new GameObject( "Map" );
		ProfileManager npcMgr = Add<ProfileManager>( "NPCs", map.transform );
		npcMgr.typeId = 1;
		npc = Add<NPCProfile>( "OldMan", npcMgr.transform );
		npc.hashId = 7;
		npc.prefab = new GameObject( "OldManPrefab" );
		npc.prefab.SetActive( false );
		npc.missionParam = "[KillSlimes]";
		map.AddComponent<MapManager>();
		MapData md = new MapData();
		md.nodes.Add( new NodeData() );
		md.nodes[0].typeId = 1;
		md.nodes[0].hashId = 7;
		md.nodes.Add( new NodeData() );
		return md;
	}

	/// <summary>
	/// A RoleManager holding the slime, levels 1 to 3.
	/// </summary>
	public static RoleManager Roles(){
		RoleManager roleMgr = new GameObject( "Roles" ).AddComponent<RoleManager>();
		Role slime = Add<Role>( "Slime", roleMgr.transform );
		slime.key = "slime";
		for (int lv = 1; lv <= 3; lv++) {
			RoleProfile rp = new RoleProfile();
			rp.level = lv;
			rp.health = 50 * lv;
			rp.damage = 10 * lv;
			rp.defence = 2 * lv;
			slime.profileList.Add( rp );
		}
		return roleMgr;
	}

	//the Animator is on the object before RoleAnimInMap wakes
	public static RoleAnimInMap Walker(){
		GameObject walker = new GameObject( "Walker" );
		walker.AddComponent<Animator>();
		return walker.AddComponent<RoleAnimInMap>();
	}

	/// <summary>
	/// The hero under a slot that also holds the buff token, attacking at 2x, with one skill at 2x
	/// whose effect, when it has one, outlasts the role's clip; its Start has run.
	/// </summary>
	public static RoleAnimInRoom Hero( bool withFx ){
		Spine.SkeletonData art = new Spine.SkeletonData();
		art.Animations.Add( new Spine.Animation( "idle", 1f ) );
		art.Animations.Add( new Spine.Animation( "attack", 0.6f, new Spine.Event( "hit", 0.3f ) ) );
		art.Animations.Add( new Spine.Animation( "wound", 0.4f ) );
		art.Animations.Add( new Spine.Animation( "skill", 0.8f ) );
		art.Animations.Add( new Spine.Animation( "fx", 1.2f ) );
		new GameObject( "Battle" ).AddComponent<BattleManager>();
		Transform slot = new GameObject( "Slot" ).transform;
		slot.localScale = new Vector3( 2, 2, 1 );
		new GameObject( "buff_token" ).transform.parent = slot;
		RoleAnimInRoom hero = Add<RoleAnimInRoom>( "Hero", slot );
		SkeletonAnimation body = Add<SkeletonAnimation>( "Body", hero.transform );
		body.skeleton.Data = art;
		body.gameObject.AddComponent<Renderer>().sharedMaterials = new Material[]{ new Material() };
		SkillAnimData skill = new SkillAnimData();
		if( withFx ){
			skill.fx = Add<SkeletonAnimation>( "SkillFx", slot );
			skill.fx.skeleton.Data = art;
			skill.fxAnim = "fx";
		}
		skill.roleAnim = "skill";
		skill.timeScale = 2;
		hero.all.Add( skill );
		hero.idle = "idle";
		hero.attack = "attack";
		hero.wound = "wound";
		hero.atkTimeScale = 2;
		Engine.Run( 0.01f );
		return hero;
	}
}
