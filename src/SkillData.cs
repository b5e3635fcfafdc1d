/// <summary>
/// Two serializable classes with no fields.
/// </summary>
[System.Serializable]
public class SkillData {
}

[System.Serializable]
public class BattleEventData {
}
