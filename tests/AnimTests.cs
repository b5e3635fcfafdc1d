/*
 * Checks two animation components. RoleAnimInMap keeps one animState number in step with its
 * separate type and facing settings, and hands that number to the Animator. RoleAnimInRoom plays
 * Spine clips for attack, wound and skill, calls a finished callback for each clip and then
 * returns to idle. Scene builds each object under test and Engine.Run moves time on, so the checks
 * placed between runs pin down when each event lands.
 */
using UnityEngine;
using System.Collections.Generic;
using Xunit;

public class AnimTests {

	[Fact]
	public void WalkingSetsTheAnimatorStateAndPutsItBackOnEnable(){
		RoleAnimInMap walk = Scene.Walker();
		// Setting type and facing together gives the combined state; after that, changing either
		// part alone recomputes animState and keeps the other part, so IDLE after FORWARD gives
		// IDLEFORWARD.
		walk.SetState( RoleAnimInMap.MOVE, RoleAnimInMap.LEFT );
		Assert.Equal( RoleAnimInMap.MOVELEFT, walk.animState );
		walk.direction = RoleAnimInMap.FORWARD;
		Assert.Equal( RoleAnimInMap.MOVEFORWARD, walk.animState );
		walk.animType = RoleAnimInMap.IDLE;
		Assert.Equal( RoleAnimInMap.IDLEFORWARD, walk.animState );
		Assert.Equal( RoleAnimInMap.FORWARD, walk.direction );
		// Turning the object off and on checks that the Animator's state parameter still holds the
		// last state after enable.
		walk.gameObject.SetActive( false );
		walk.gameObject.SetActive( true );
		Assert.Equal( RoleAnimInMap.IDLEFORWARD, walk.GetComponent<Animator>().GetInteger( RoleAnimInMap.STATEPARAM ) );
	}

	[Fact]
	public void FacingsTypesAndStatesOutOfRangeChangeNothing(){
		RoleAnimInMap walk = Scene.Walker();
		walk.SetState( RoleAnimInMap.IDLE, RoleAnimInMap.RIGHT );
		// Facings 4 and -1 and types 2 and 5 are outside the known values and are expected to be
		// ignored, so IDLERIGHT from the first call survives.
		walk.direction = 4;
		walk.animType = 2;
		walk.SetState( RoleAnimInMap.MOVE, -1 );
		walk.SetState( 5, RoleAnimInMap.BACK );
		Assert.Equal( RoleAnimInMap.IDLERIGHT, walk.animState );
		// A raw state with no known split leaves both derived parts reading ERROR, and a later
		// facing change leaves that state at 9.
		walk.animState = 9;
		Assert.Equal( RoleAnimInMap.ERROR, walk.direction );
		Assert.Equal( RoleAnimInMap.ERROR, walk.animType );
		walk.direction = RoleAnimInMap.LEFT;
		Assert.Equal( 9, walk.animState );
	}

	[Fact]
	public void BattleClipsCallBackAfterTheirLengthOverTimeScaleAndReturnToIdle(){
		RoleAnimInRoom hero = Scene.Hero( true );
		// The first skill's effect skeleton starts hidden and only shows while the skill plays.
		SkeletonAnimation fx = hero.all[0].fx;
		Assert.Equal( "idle", hero.skeletonAnim.state.GetCurrent( 0 ).Animation.Name );
		Assert.False( fx.gameObject.activeSelf );
		List<string> heard = new List<string>();
		// The listener collects Spine event names, so the clip's 'hit' event can be told apart
		// from the finished callbacks.
		Spine.AnimationState.EventDelegate listen = delegate( Spine.AnimationState s, int track, Spine.Event e ){ heard.Add( e.Name ); };
		hero.AddEvent( listen );
		hero.onAttackFinished = delegate { heard.Add( "attack" ); };
		hero.onWoundFinished = delegate { heard.Add( "wound" ); };
		hero.onSkillFinished = delegate { heard.Add( "skill" ); };

		hero.PlayAttack();
		Assert.Equal( RoleAnimInRoom.AnimState.Attack, hero.state );
		// 'hit' is heard by 0.28 but the attack finish only by 0.32, so the callback comes after
		// the clip's own events and the state is back to Idle by then.
		Engine.Run( 0.28f );
		Assert.Equal( new[]{ "hit" }, heard );
		Engine.Run( 0.04f );
		Assert.Equal( new[]{ "hit", "attack" }, heard );
		Assert.Equal( RoleAnimInRoom.AnimState.Idle, hero.state );

		// With the listener removed, only the finished callbacks add names, which is why the list
		// grows by 'attack' and 'wound' alone.
		hero.RemoveEvent( listen );
		hero.PlayAttack();
		Engine.Run( 0.32f );
		hero.PlayWound();
		// The wound is still running at 0.38 and done by 0.42; after it, track 0 is back on the
		// idle clip.
		Engine.Run( 0.38f );
		Assert.Equal( RoleAnimInRoom.AnimState.Wound, hero.state );
		Engine.Run( 0.04f );
		Assert.Equal( new[]{ "hit", "attack", "attack", "wound" }, heard );
		Assert.Equal( "idle", hero.skeletonAnim.state.GetCurrent( 0 ).Animation.Name );

		//the effect's 1.2 s outlasts the role's 0.8 s; at scale 2 both are waited for, 0.6 s
		hero.PlaySkill( 0 );
		Assert.True( fx.gameObject.activeSelf );
		Engine.Run( 0.58f );
		Assert.Equal( RoleAnimInRoom.AnimState.Skill, hero.state );
		Engine.Run( 0.04f );
		Assert.Equal( "skill", heard[heard.Count - 1] );
		Assert.Equal( RoleAnimInRoom.AnimState.Idle, hero.state );
		Assert.False( fx.gameObject.activeSelf );
	}

	[Fact]
	public void ASkillWithoutAnEffectFinishesAfterTheRoleClip(){
		// With no effect, only the role's 0.8 s clip at scale 2 is waited for, so the finish falls
		// between 0.38 and 0.42.
		RoleAnimInRoom hero = Scene.Hero( false );
		bool finished = false;
		hero.onSkillFinished = delegate { finished = true; };
		hero.PlaySkill( 0 );
		Assert.Equal( "skill", hero.skeletonAnim.state.GetCurrent( 0 ).Animation.Name );
		Engine.Run( 0.38f );
		Assert.False( finished );
		Engine.Run( 0.04f );
		Assert.True( finished );
		Assert.Equal( RoleAnimInRoom.AnimState.Idle, hero.state );
	}

	[Fact]
	public void ASkillIndexOutsideTheListPlaysNothing(){
		RoleAnimInRoom hero = Scene.Hero( true );
		// Indices 1 and -1 fall outside a one-item skill list, so neither call changes state or
		// shows the effect.
		hero.PlaySkill( 1 );
		hero.PlaySkill( -1 );
		Assert.Equal( RoleAnimInRoom.AnimState.Idle, hero.state );
		Assert.False( hero.all[0].fx.gameObject.activeSelf );
	}

	[Fact]
	public void BattleEffectsShowTheTokenPunchTheSlotAndFlashTheShader(){
		RoleAnimInRoom hero = Scene.Hero( true );
		// The buff token and the punch act on the hero's parent slot, not on the hero itself.
		Transform slot = hero.transform.parent;
		hero.ShowBuffToken( false );
		Assert.False( slot.FindChild( "buff_token" ).gameObject.activeSelf );
		// The punch moves the slot right past x = 1 within 0.05 and has it back at 0 by 0.17.
		hero.PunchPosition( true );
		Engine.Run( 0.05f );
		Assert.True( slot.localPosition.x > 1 );
		Engine.Run( 0.12f );
		Assert.Equal( 0, slot.localPosition.x );

		Material mat = hero.skeletonAnim.renderer.sharedMaterial;
		List<string> shaders = new List<string>();
		hero.Wound();
		// Sampling every 0.1 shows the flash pattern: the text shader on one sample in three, the
		// normal shader on the other two.
		for (int i = 0; i < 6; i++) {
			shaders.Add( mat.shader.name );
			Engine.Run( 0.1f );
		}
		Assert.Equal( new[]{ "GUI/Text Shader", "Unlit/Transparent Colored", "Unlit/Transparent Colored", "GUI/Text Shader", "Unlit/Transparent Colored", "Unlit/Transparent Colored" }, shaders );
	}
}
