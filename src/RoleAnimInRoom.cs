/*
 * Plays Spine animations for a battle character: a looping idle plus attack, wound and indexed
 * skill clips, each with optional effect skeletons. Each play method sets state, starts its clips
 * and queues callbacks through YieldSeconds. The delay is the clip length divided by its time
 * scale, and the callbacks hide effects, return to idle and fire the matching finished callback.
 * Start must run first, since it finds the skeleton, hides the effects and caches the parent
 * transform used by the buff token and punch tween. Wound flashes the body by swapping shaders on
 * its renderer's materials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-skill settings. timeScale applies to the body, its effect and the global effect alike.
/// </summary>
[System.Serializable]
public class SkillAnimData {
	public SkeletonAnimation fx;
	public string roleAnim = string.Empty;
	public string fxAnim = string.Empty;
	public float timeScale = 1.0f;
	public bool idleImmediately;
	public bool moveForward;
}

public class RoleAnimInRoom : MonoBehaviour {
	
	public enum AnimState{Idle, Attack, Wound, Skill}
	public AnimState state{ get; private set;}

	public SkeletonAnimation skeletonAnim{
		get;
		private set;
	}

	public EventDelegate.Callback onAttackFinished, onWoundFinished, onSkillFinished;
	public SkeletonAnimation atkFx;

	public string atkFxAnim = string.Empty;
	public string idle = string.Empty, attack = string.Empty, wound = string.Empty;
	public float atkTimeScale = 1.0f;
	public float idleTimeScale = 1.0f;
	public float woundTimeScale = 1.0f;
	public SkeletonAnimation globalFx;
	public string globalFxAnim = string.Empty;
	public bool moveForward = true;
	public List<SkillAnimData> all = new List<SkillAnimData>();
	GameObject parentGo;
	Transform parentTrans;
	
	void Start(){

		skeletonAnim = GetComponentInChildren<SkeletonAnimation>();

		for (int i = 0, max = all.Count; i < max; i++) {
			if( all[i].fx != null )
				all[i].fx.SetState(false);
		}
		if( atkFx != null )
			atkFx.SetState(false);
		if( globalFx != null )
			globalFx.SetState(false);
		PlayIdle();
		
		parentTrans = transform.parent;
		parentGo = parentTrans.gameObject;
	}
	
	public void PlayIdle(){
		
		state = AnimState.Idle;
		skeletonAnim.timeScale = idleTimeScale;
		skeletonAnim.loop = true;
		skeletonAnim.AnimationName = idle;
		skeletonAnim.Reset();
	}

	//in some case we need know different event in difference profile of whom exec this anim
	public void AddEvent( Spine.AnimationState.EventDelegate ed ){
		skeletonAnim.state.Event += ed;
	}

	public void RemoveEvent( Spine.AnimationState.EventDelegate ed ){
		skeletonAnim.state.Event -= ed;
	}

	public void PlayAttack(){
		
		state = AnimState.Attack;
		
		float duration = 0;
		
		if( atkFx != null ){
			atkFx.SetState( true );
			atkFx.timeScale = atkTimeScale;
			atkFx.state.SetAnimation( 0, atkFxAnim, false );
			// Example: a 1.2 s effect clip at time scale 2 stays visible for 0.6 s. duration is
			// reassigned below, so the body callbacks use the attack clip's own length.
			duration = atkFx.GetDuration( atkFxAnim ) / atkFx.timeScale;
			this.YieldSeconds( duration, delegate {
				atkFx.Reset();
				atkFx.SetState( false );
			});
		}
		
		if( globalFx != null ){
			globalFx.SetState( true );
			globalFx.timeScale = atkTimeScale;
			globalFx.state.SetAnimation( 0, globalFxAnim, false );
			duration = globalFx.GetDuration( globalFxAnim ) / globalFx.timeScale;
			this.YieldSeconds( duration, delegate {
				globalFx.Reset();
				globalFx.SetState( false );
			});
		}
		
		skeletonAnim.timeScale = atkTimeScale;
		skeletonAnim.loop=false;
		skeletonAnim.state.SetAnimation(0, attack, false);

		duration = skeletonAnim.GetDuration( attack ) / skeletonAnim.timeScale;
		// The return to idle and onAttackFinished both wait for the body clip, not for either
		// effect.
		this.YieldSeconds( duration, delegate {
			state = AnimState.Idle;
			skeletonAnim.loop=true;
			skeletonAnim.timeScale = idleTimeScale;
			skeletonAnim.state.SetAnimation(0, idle, true);
			skeletonAnim.Reset();
		});
		
		this.YieldSeconds( duration, onAttackFinished);
	}
	
	public void PlayWound(){
		
		state = AnimState.Wound;
		
		skeletonAnim.loop=true;
		skeletonAnim.timeScale = woundTimeScale;
		skeletonAnim.state.SetAnimation(0, wound, false);
		// Idle is queued behind the wound clip on the Spine track, so the timed callback only
		// restores state and the idle time scale.
		skeletonAnim.state.AddAnimation(0, idle, true, 0);
		
		float duration = skeletonAnim.GetDuration( wound ) / skeletonAnim.timeScale;
		this.YieldSeconds( duration, delegate {
			state = AnimState.Idle;
			skeletonAnim.timeScale = idleTimeScale;
		});
		this.YieldSeconds( duration, onWoundFinished);
	}
	
	public void PlaySkill( int index ){
		
		// An out-of-range index does nothing and leaves state untouched.
		if( index < 0 || index >= all.Count ){
			return;
		}
		
		state = AnimState.Skill;

		SkillAnimData skillData = all[index];	
		// Lengths are divided by the skill's timeScale, which is then applied to the skeleton, so
		// the skill's own scale sets the timing.
		float durationRole = skeletonAnim.GetDuration( skillData.roleAnim ) / skillData.timeScale;
		
		//skeleton animation

		skeletonAnim.timeScale = skillData.timeScale;
		skeletonAnim.loop = false;
		skeletonAnim.state.SetAnimation( 0, skillData.roleAnim, false );

		SkeletonAnimation fxSk = skillData.fx; 
		float durationFx = 0;
		bool useDurationFx = false;
		if( fxSk != null ){
			durationFx = fxSk.GetDuration( skillData.fxAnim ) / skillData.timeScale;
			fxSk.timeScale = skillData.timeScale;
			// When the effect outlasts the body, idle and onSkillFinished wait for the effect:
			// with a 1.0 s body and a 1.5 s effect, both fire after 1.5 s.
			useDurationFx = durationFx > durationRole;
		}
		// With idleImmediately, idle follows the body clip on the track and state turns Idle after
		// the body length, while onSkillFinished may still wait for a longer effect.
		if( skillData.idleImmediately ){
			skeletonAnim.loop = true;
			skeletonAnim.state.AddAnimation( 0, idle, true, 0);
			this.YieldSeconds( durationRole, delegate {
				state = AnimState.Idle;
				skeletonAnim.Reset();
				skeletonAnim.timeScale = idleTimeScale;
			});
		}
		
		if( useDurationFx ){
			durationRole = durationFx;
		}
		
		if( !skillData.idleImmediately ){
			this.YieldSeconds( durationRole, PlayIdle );
		}
		if( fxSk != null ){
		fxSk.SetState( true );
		fxSk.SetAnimation( skillData.fxAnim, false );
		this.YieldSeconds( durationFx, delegate {
				fxSk.Reset();
				fxSk.SetState( false );
			});
		}
		this.YieldSeconds( durationRole, onSkillFinished );
		
		//global anim
		if( globalFx != null ){
			globalFx.SetState( true );
			globalFx.timeScale = skillData.timeScale;
			globalFx.state.SetAnimation( 0, globalFxAnim, false );
			// durationRole is reused for the global effect only after onSkillFinished was queued,
			// so it does not change that timing.
			durationRole = globalFx.GetDuration( globalFxAnim ) / globalFx.timeScale;
			this.YieldSeconds( durationRole, delegate {
				globalFx.Reset();
				globalFx.SetState( false );
			});
		}
	}

	public void ShowBuffToken( bool state ){
		// parentTrans comes from Start. A missing buff_token child is only logged.
		Transform t = parentTrans.FindChild( "buff_token" );
		if( t != null ){
			t.gameObject.SetActive( state );
		}else{
			Debug.Log("not find buff token trans");
		}
	}

	public void PunchPosition( bool left ){
		
		Vector3 pos = left ? Vector3.left : Vector3.right;
		iTween.Stop( parentGo ); 
		// Stops earlier tweens on the parent first, then shakes it one unit sideways, scaled by
		// its world x scale, for 0.15 s.
		iTween.PunchPosition( parentGo, pos * parentTrans.lossyScale.x, 0.15f );
	}

	public void Wound(){
		StartCoroutine( TweenShader() );
	}
	
	IEnumerator TweenShader(  ){
		
		// Two flashes of 0.1 s on textShader, each followed by 0.15 s on nguiShader, 0.5 s in all,
		// ending on nguiShader.
		int turns = 2;
		
		while( turns > 0 ){
			
			turns --;
			
			SetAnimShader( BattleManager.textShader );
			yield return new WaitForSeconds( 0.1f );
			
			SetAnimShader( BattleManager.nguiShader );
			yield return new WaitForSeconds( 0.15f );
		}
	}
	
	public void SetAnimShader( Shader sd ){
		
		if( sd == null || skeletonAnim == null || skeletonAnim.renderer == null ){
			return;
		}
		
		Material[] mats = skeletonAnim.renderer.sharedMaterials;
		
		if( mats != null ){
			for (int i = 0, max = mats.Length; i < max; i++) {
				if( mats[i] != null )
					mats[i].shader = sd;
			}
		}
		
		// Reading materials and material gives this renderer's own instances, so both the shared
		// assets and the instances get the shader.
		mats = skeletonAnim.renderer.materials;
		if( mats != null ){
			for (int i = 0, max = mats.Length; i < max; i++) {
				if( mats[i] != null )
					mats[i].shader = sd;
			}
		}
		
		Material mat = skeletonAnim.renderer.sharedMaterial;
		
		if( mat != null )
			mat.shader = sd;
		
		mat = skeletonAnim.renderer.material;
		
		if( mat != null )
			mat.shader = sd;
	}
}
