/*
 * Drives a map character's Animator through one integer parameter that encodes both action and
 * facing in eight values. Values 0 to 3 are move back, forward, left and right, and 4 to 7 are the
 * idle states in the same order. The direction and animType properties decode that integer, and
 * their setters change one half while keeping the other; SetState sets both at once. Every write
 * also goes to savedAnimState, which OnEnable writes back when the object is enabled again. The
 * temp fields are scratch space shared by all these accessors.
 */
using UnityEngine;

/// <summary>
/// Role anim map.
/// </summary>
public class RoleAnimInMap : MonoBehaviour {

	/// <summary>
	/// 一维参数的动画状态机，使用8种状态，定义下来有动画状态及状态对应的int值
	/// </summary>
	
	//识别选择状态的参数，用于动画状态机中
	public const string STATEPARAM = "animState";
	
	//动作
	public const int ERROR = -1;
	public const int IDLE = 0;
	public const int MOVE = 1;
	
	//朝向
	public const int FORWARD = 0;
	/// <summary>
	/// Facing values put forward before back, the reverse of the state numbering below, so they
	/// cannot serve as offsets into it.
	/// </summary>
	public const int BACK = 1;
	public const int LEFT = 2;
	public const int RIGHT = 3;
	
	//动画状态与标识符
	public const int MOVEBACK = 0;
	public const int MOVEFORWARD = 1;
	public const int MOVELEFT = 2;
	public const int MOVERIGHT = 3;
	public const int IDLEBACK = 4;
	public const int IDLEFORWARD = 5;
	public const int IDLELEFT = 6;
	public const int IDLERIGHT = 7;
	
	//temp data
	int tempAnimType;
	int tempDirection;
	int tempAnimState0;
	int tempAnimState1;
	int savedAnimState;
	
	//[0, 7]
	public int animState{
		get{
			return _animator.GetInteger(STATEPARAM);
		}
		set{
			_animator.SetInteger(STATEPARAM, value);
		}
	}
	
	//[0, 3]
	public int direction{
		get{
			// Any state outside 0 to 7 yields ERROR.
			tempAnimState0 = animState;
			if (tempAnimState0 == IDLEFORWARD || tempAnimState0 == MOVEFORWARD) {
				return FORWARD;
			}else if (tempAnimState0 == IDLEBACK || tempAnimState0 == MOVEBACK) {
				return BACK;
			}else if (tempAnimState0 == IDLELEFT || tempAnimState0 == MOVELEFT) {
				return LEFT;
			}else if (tempAnimState0 == IDLERIGHT || tempAnimState0 == MOVERIGHT) {
				return RIGHT;
			}
			return ERROR;
		}
		set{
			// Out-of-range facings are ignored. If the current state decodes to ERROR, neither
			// branch runs and nothing is written.
			if ( value < FORWARD || value > RIGHT ) {
				return;
			}
			
			// The animType getter overwrites tempAnimState0, so the state is re-read into it
			// afterwards, and tempAnimState1 keeps the value to compare against.
			tempAnimType = animType;
			tempAnimState0 = animState;
			tempAnimState1 = tempAnimState0;
			if ( tempAnimType == IDLE ) {
				
				if ( value == FORWARD ) {
					tempAnimState0 = IDLEFORWARD;
				}else if ( value == BACK ) {
					tempAnimState0 = IDLEBACK;
				}else if ( value == LEFT ) {
					tempAnimState0 = IDLELEFT;
				}else if ( value == RIGHT ) {
					tempAnimState0 = IDLERIGHT;
				}
				
			}else if ( tempAnimType == MOVE ) {
				
				if ( value == FORWARD ) {
					tempAnimState0 = MOVEFORWARD;
				}else if ( value == BACK ) {
					tempAnimState0 = MOVEBACK;
				}else if ( value == LEFT ) {
					tempAnimState0 = MOVELEFT;
				}else if ( value == RIGHT ) {
					tempAnimState0 = MOVERIGHT;
				}
				
			}
			
			// Writes only on change, and saves the state in savedAnimState so OnEnable can restore
			// it.
			if ( tempAnimState0 != tempAnimState1 ) {
				animState = tempAnimState0;
				savedAnimState = tempAnimState0;
			}
			
		}
	}
	
	//[0, 1]
	public int animType{
		get{
			tempAnimState0 = animState;
			if (tempAnimState0 == IDLEFORWARD || tempAnimState0 == IDLEBACK 
			    || tempAnimState0 == IDLELEFT || tempAnimState0 == IDLERIGHT ) {
				return IDLE;
			}else if (tempAnimState0 == MOVEFORWARD || tempAnimState0 == MOVEBACK 
			          || tempAnimState0 == MOVELEFT || tempAnimState0 == MOVERIGHT ) {
				return MOVE;
			}
			return ERROR;
		}
		set{
			if ( value < IDLE || value > MOVE ) {
				return;
			}
			
			// Example: from state 6 (idle left), setting MOVE decodes LEFT and writes 2 (move
			// left).
			tempDirection = direction;
			tempAnimState0 = animState;
			tempAnimState1 = tempAnimState0;
			if ( tempDirection == FORWARD ) {
				
				if ( value == IDLE ) {
					tempAnimState0 = IDLEFORWARD;
				}else if ( value == MOVE ) {
					tempAnimState0 = MOVEFORWARD;
				}
				
			}else if ( tempDirection == BACK ) {
				
				if ( value == IDLE ) {
					tempAnimState0 = IDLEBACK;
				}else if ( value == MOVE ) {
					tempAnimState0 = MOVEBACK;
				}
				
			}else if ( tempDirection == LEFT ) {
				
				if ( value == IDLE ) {
					tempAnimState0 = IDLELEFT;
				}else if ( value == MOVE ) {
					tempAnimState0 = MOVELEFT;
				}
				
			}else if ( tempDirection == RIGHT ) {
				
				if ( value == IDLE ) {
					tempAnimState0 = IDLERIGHT;
				}else if ( value == MOVE ) {
					tempAnimState0 = MOVERIGHT;
				}
				
			}
			
			if ( tempAnimState0 != tempAnimState1 ) {
				animState = tempAnimState0;
				savedAnimState = tempAnimState0;
			}
			
		}
	}
	
	public void SetState( int t, int d ){
		// Facing is range-checked here, but an action other than IDLE or MOVE matches no branch
		// and leaves the state unchanged.
		if(d < FORWARD || d > RIGHT){
			return;
		}
		tempAnimState0 = animState;
		tempAnimState1 = tempAnimState0;
		
		if( t == IDLE && d == BACK ){
			tempAnimState0 = IDLEBACK;
		}else if( t == IDLE && d == FORWARD ){
			tempAnimState0 = IDLEFORWARD;
		}else if( t == IDLE && d == LEFT ){
			tempAnimState0 = IDLELEFT;
		}else if( t == IDLE && d == RIGHT ){
			tempAnimState0 = IDLERIGHT;
		}else if( t == MOVE && d == BACK ){
			tempAnimState0 = MOVEBACK;
		}else if( t == MOVE && d == FORWARD ){
			tempAnimState0 = MOVEFORWARD;
		}else if( t == MOVE && d == LEFT ){
			tempAnimState0 = MOVELEFT;
		}else if( t == MOVE && d == RIGHT ){
			tempAnimState0 = MOVERIGHT;
		}
		
		if ( tempAnimState0 != tempAnimState1 ) {
			animState = tempAnimState0;
			savedAnimState = tempAnimState0;
		}
	}
	
	bool init;
	Animator _animator;
	
	/// <summary>
	/// The first enable captures whatever state the Animator starts in, and later enables write
	/// savedAnimState back. Awake runs first, so _animator is already set.
	/// </summary>
	void OnEnable(){
		if( !init ){
			init = true;
			savedAnimState = animState;
		}else{
			animState = savedAnimState;
		}

	}
	
	void Awake(){
		_animator = GetComponent<Animator>();
	}
}
