using UnityEngine;

/// <summary>
/// The main menu; its role panel shows the player's red and blue.
/// </summary>
public class BaseMenu : MonoBehaviour {

	public static BaseMenu Instance;

	public UILabel redLabel;
	public UILabel blueLabel;

	void Awake(){
		Instance = this;
	}

	public void UpdateRolePanel(){
		RoleProfile rp = MonoSingleton<UserManager>.Instance.GetRoleProfile();
		redLabel.text = rp.red.ToString();
		blueLabel.text = rp.blue.ToString();
	}
}
