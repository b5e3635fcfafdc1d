/*
 * Finds Role components by key once Hash has collected them, and prices level-ups.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleManager : MonoBehaviour {

	//formula of pay for
	public static int CalculatePayForLvUp( int toLv, int buy ){
		// Example: toLv 2 and buy 15 give floor(16.5) = 16.
		return Mathf.FloorToInt( ( toLv - 1 ) * buy * 1.1f );
	}

	[HideInInspector]
	public List<Role> all = new List<Role>();
	
	public void Hash(){
		// Appends without clearing; GetRole returns the first match.
		all.AddRange( GetComponentsInChildren<Role>() );
	}
	
	public Role GetRole( string key ){
		
		Role r = null;
		for (int i = 0, max = all.Count; i < max; i++) {
			r = all[i];
			if( r.key == key ){
				return r;
			}
		}
		
		return null;
	}
}
