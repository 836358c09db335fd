// Stand-in for the UI library's localization lookup (Localization.Get). It reads the game's own
// table src/Resources/Localization.txt, one "key,value" per line; an unknown key comes back as itself.
using System.Collections.Generic;
using UnityEngine;

public static class Localization {
	private static Dictionary<string, string> table;

	public static string Get(string key) {
		if (table == null) {
			table = new Dictionary<string, string>();
			foreach (var line in Resources.Load<TextAsset>("Localization").text.Split('\n')) {
				var i = line.IndexOf(',');
				if (i > 0) table[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r');
			}
		}
		string value;
		return table.TryGetValue(key, out value) ? value : key;
	}
}
