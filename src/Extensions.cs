using UnityEngine;
using System.Collections;

public static class Extensions {

	/// <summary>
	/// Calls callback, when there is one, once seconds have passed, through a coroutine of mb.
	/// </summary>
	public static void YieldSeconds( this MonoBehaviour mb, float seconds, EventDelegate.Callback callback ){
		mb.StartCoroutine( WaitAndCall( seconds, callback ) );
	}

	static IEnumerator WaitAndCall( float seconds, EventDelegate.Callback callback ){
		yield return new WaitForSeconds( seconds );
		if( callback != null )
			callback();
	}

	//shows or hides the skeleton's object
	public static void SetState( this SkeletonAnimation sa, bool state ){
		sa.gameObject.SetActive( state );
	}

	public static float GetDuration( this SkeletonAnimation sa, string animName ){
		return sa.skeleton.Data.FindAnimation( animName ).Duration;
	}

	public static void SetAnimation( this SkeletonAnimation sa, string animName, bool loop ){
		sa.state.SetAnimation( 0, animName, loop );
	}
}
