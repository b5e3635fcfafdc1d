using UnityEngine;

/// <summary>
/// The HUD's tip panel: each tip is a UILabel under it.
/// </summary>
public class UITipInPanel : MonoSingleton<UITipInPanel> {

	public void Add( string text, Color color ){
		UILabel label = new GameObject( "tip" ).AddComponent<UILabel>();
		label.text = text;
		label.color = color;
		label.transform.parent = transform;
	}
}
