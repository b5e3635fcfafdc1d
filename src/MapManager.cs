using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows a map: one instance of the profile's prefab for each node that holds something.
/// </summary>
public class MapManager : MonoBehaviour {

	Dictionary<int, ProfileManager> profileMgrs = new Dictionary<int, ProfileManager>();
	List<GameObject> nodeObjects = new List<GameObject>();

	/// <summary>
	/// The ProfileManagers under this object must be in place when it wakes; each is hashed here.
	/// </summary>
	void Awake(){
		GlobalManager.mapMgr = this;
		ProfileManager[] pms = GetComponentsInChildren<ProfileManager>();
		for (int i = 0, max = pms.Length; i < max; i++) {
			pms[i].HashProfiles();
			profileMgrs[pms[i].typeId] = pms[i];
		}
	}

	/// <summary>
	/// Makes map current and rebuilds what it shows, so a node zeroed since the last switch shows
	/// nothing.
	/// </summary>
	public void SwitchToMap( MapData map ){
		MapData.current = map;
		for (int i = 0, max = nodeObjects.Count; i < max; i++) {
			Destroy( nodeObjects[i] );
		}
		nodeObjects.Clear();

		NodeData node = null;
		Profile p = null;
		for (int i = 0, max = map.nodes.Count; i < max; i++) {
			node = map.nodes[i];
			if( node.typeId != 0 && profileMgrs[node.typeId].GetProfile( node.hashId, out p ) ){
				nodeObjects.Add( Instantiate( p.prefab ) );
			}
		}
	}

	public List<GameObject> GetNodeObjects(){
		return nodeObjects;
	}
}
