/// <summary>
/// The scene's managers, for scripts that hold no reference to them.
/// </summary>
public class GlobalManager {

	//set by the MapManager when it wakes
	public static MapManager mapMgr;
}
