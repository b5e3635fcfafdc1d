using UnityEngine;

/// <summary>
/// Base for anything a map node can hold; the encounter methods default to true.
/// </summary>
public abstract class Profile : MonoBehaviour {

	//hashId is to identify 2 profiled have the same type but them does greet different event in game.
	//so next time, if encounter a Shop, just use TypeId is enough, but there are too Rich to add, so when re-add them, 
	//you need hashId
	public int hashId;

	//this is used to create instance of this profile, of course, new instance, it is different from origin one.
	public GameObject prefab;

	public virtual bool Encounter( NodeData stayIn ){
		return true;
	}
	
	public virtual bool Encounter( NodeData stayIn, NodeData wantTo ){
		return true;
	}
	
	public override string ToString(){
		if( prefab != null ){
			return string.Format("[hashId={0}, name={1}, prefab.name={2}]", hashId,name,prefab.name);
		}
		return string.Format("[hashId={0}, name={1}]", hashId,name);
	}
}
