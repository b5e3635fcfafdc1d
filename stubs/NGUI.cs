// Stand-in for the parts of NGUI that this project calls: its atlas, label, callback type and
// Localization; not NGUI. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIAtlas : MonoBehaviour {
}

public class UILabel : MonoBehaviour {
	public string text = string.Empty;
	public Color color;
}

public class EventDelegate {
	public delegate void Callback();
}

public static class Localization {

	static Dictionary<string, string> table;

	/// <summary>
	/// The key's text from Resources/Localization.txt beside the program (a header line, then
	/// key,text lines); a key the table lacks comes back as it is.
	/// </summary>
	public static string Get( string key ){
		if( table == null ){
			table = new Dictionary<string, string>();
			string path = Path.Combine( AppContext.BaseDirectory, "Resources", "Localization.txt" );
			string[] lines = File.Exists( path ) ? File.ReadAllLines( path ) : new string[0];
			for( int i = 1; i < lines.Length; i++ ){
				int comma = lines[i].IndexOf( ',' );
				if( comma > 0 ){
					table[lines[i].Substring( 0, comma )] = lines[i].Substring( comma + 1 );
				}
			}
		}
		string text;
		return table.TryGetValue( key, out text ) ? text : key;
	}
}
