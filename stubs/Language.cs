// Stand-in for the localization plugin: Language.Get reads the game's strings file (Strings.txt,
// shipped beside the game: a header of language codes, then a key and its texts on each line,
// tab-separated), in the system's UI language, English when it has none. Every caller passes
// true for the flag, which changes nothing here.
using System;
using System.Globalization;
using System.IO;
using System.Linq;

public enum LanguageCode { EN, ZH, ZH_CN }

public static class Language
{
	static string[][] rows;

	public static LanguageCode CurrentLanguage ()
	{
		string culture = CultureInfo.CurrentUICulture.Name;
		if (culture == "zh-CN") {
			return LanguageCode.ZH_CN;
		}
		return culture.StartsWith ("zh") ? LanguageCode.ZH : LanguageCode.EN;
	}

	public static string Get (string key, bool flag)
	{
		if (rows == null) {
			rows = File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Strings.txt")).Select (l => l.Split ('\t')).ToArray ();
		}
		int column = Array.IndexOf (rows [0], CurrentLanguage ().ToString ());
		string[] row = rows.FirstOrDefault (r => r [0] == key);
		if (row == null) {
			return key;
		}
		return column > 0 && column < row.Length && row [column] != string.Empty ? row [column] : row [1];
	}
}
