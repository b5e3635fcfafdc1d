using UnityEngine;

public class BattleManager : MonoBehaviour {

	//the wound flash swaps a role's material between these two
	public static Shader textShader;
	public static Shader nguiShader;

	void Awake(){
		textShader = Shader.Find( "GUI/Text Shader" );
		nguiShader = Shader.Find( "Unlit/Transparent Colored" );
	}
}
