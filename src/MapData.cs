using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One node of the tile map: typeId picks the ProfileManager and hashId the profile in it; typeId 0
/// is an empty node.
/// </summary>
[System.Serializable]
public class NodeData {
	public int typeId;
	public int hashId;
}

[System.Serializable]
public class MapData {

	//the map shown now
	public static MapData current;

	public List<NodeData> nodes = new List<NodeData>();
}
