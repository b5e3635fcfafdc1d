/// <summary>
/// Serializable data for one event that runs when an NPC's mission ends: its kind, plus an int and
/// a string it may use.
/// </summary>
[System.Serializable]
public class NPCMissionEndEvent {

	public enum Events {
		None, Disappear, CleanParam, GetGold, GetExp, GetDiamond, GetDoorKey, GetItem, ATKUp, DEFUp,
		GetBingZhui, GetBingQiang, GetShungGun, GetJuFu, GetMoLongJuRen, ShowHUDText
	}

	public Events eventType;
	public int valInt;
	public string valString = string.Empty;
}

public enum NPCTriggerType {
	None
}

[System.Serializable]
public class SetBuildingAsWay {
}
