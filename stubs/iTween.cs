// Stand-in for the iTween tweening library: the two calls this project makes, played as a
// component on the tweened object; not iTween.
using System;
using UnityEngine;

public class iTween : MonoBehaviour {

	Vector3 start, amount;
	float time, elapsed;

	public static void Stop( GameObject target ){
		iTween tween;
		while( ( tween = target.GetComponent<iTween>() ) != null ){
			Destroy( tween );
		}
	}

	//shakes localPosition by amount, dying down, and puts it back where it was after time
	public static void PunchPosition( GameObject target, Vector3 amount, float time ){
		iTween tween = target.AddComponent<iTween>();
		tween.start = target.transform.localPosition;
		tween.amount = amount;
		tween.time = time;
	}

	void Update(){
		elapsed += Time.deltaTime;
		if( elapsed >= time ){
			transform.localPosition = start;
			Destroy( this );
			return;
		}
		float k = elapsed / time;
		transform.localPosition = start + amount * ( (float)Math.Sin( k * Math.PI * 4 ) * ( 1 - k ) );
	}
}
