// Replaces NGUI's Localization: a CSV with a KEY column and one column per language.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization {
	static List<string> languages = new List<string>();
	static Dictionary<string, List<string>> table = new Dictionary<string, List<string>>();
	static string mLanguage;
	static int column = -1;

	public static bool LoadCSV(TextAsset asset) {
		List<List<string>> rows = Parse(asset.text);
		if (rows.Count == 0 || rows[0][0] != "KEY") return false;
		languages = rows[0].GetRange(1, rows[0].Count - 1);
		table.Clear();
		foreach (List<string> row in rows.GetRange(1, rows.Count - 1)) table[row[0]] = row.GetRange(1, row.Count - 1);
		language = mLanguage;
		return true;
	}

	public static string language {
		get { return mLanguage; }
		set {
			mLanguage = value;
			column = languages.IndexOf(value);
		}
	}

	/// <summary>The key's text in the current language, or the key itself when there is none.</summary>
	public static string Get(string key) {
		List<string> row;
		if (key != null && column >= 0 && table.TryGetValue(key, out row) && column < row.Count && row[column] != "") return row[column];
		return key;
	}

	/// <summary>Fields are split at commas; a quoted field may hold commas, line breaks and doubled quotes.</summary>
	static List<List<string>> Parse(string text) {
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++) {
			char c = text[i];
			if (quoted) {
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
				else quoted = false;
			} else if (c == '"') {
				quoted = true;
			} else if (c == ',' || c == '\n') {
				row.Add(field.ToString());
				field.Clear();
				if (c == '\n') {
					rows.Add(row);
					row = new List<string>();
				}
			} else if (c != '\r') {
				field.Append(c);
			}
		}
		if (field.Length > 0 || row.Count > 0) {
			row.Add(field.ToString());
			rows.Add(row);
		}
		rows.RemoveAll(r => r.Count == 1 && r[0] == "");
		return rows;
	}
}
