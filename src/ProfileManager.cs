/*
 * Collects the Profile components under this object and finds them by hashId. HashProfiles must
 * run before the lookups, and each lookup returns the first match in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProfileManager : MonoBehaviour {

	public int typeId;

	List<Profile> profileList = new List<Profile>();

	public void HashProfiles(){
		profileList.Clear();
		profileList.AddRange( GetComponentsInChildren<Profile>() );
	}

	public List<Profile> GetProfileList(){
		return profileList;
	}

	public bool GetProfile( int hashId, out Profile p ){
		p = null;
		Profile profile = null;
		for (int i = 0, max = profileList.Count; i < max; i++) {
			profile = profileList[i];
			if( profile.hashId == hashId ){
				p = profile; break;
			}
		}
		return p != null;
	}

	public bool GetProfile<T>( int hashId, out T p ) where T : Profile {
		p = null;
		Profile profile = null;
		for (int i = 0, max = profileList.Count; i < max; i++) {
			profile = profileList[i];
			if( profile.hashId == hashId ){
				// Only the first hashId match is cast. If it is not a T, the result is false even
				// when a later profile would match.
				p = profile as T; break;
			}
		}
		return p != null;
	}
}
