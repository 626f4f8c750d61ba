// Stand-in for the M2H localisation package: looks keys up in a sheet, a tab-separated data file
// named after the sheet beside the program, with a "key" column and one column per LanguageCode.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public enum LanguageCode
{
	EN,
	DE,
}

public static class Language
{
	public const string DEFAULT_SHEET = "Localisation";
	private static LanguageCode s_emLanguage = LanguageCode.EN;
	private static Dictionary<string, string[][]> s_sheets = new Dictionary<string, string[][]>();

	public static void SwitchLanguage(LanguageCode code)
	{
		s_emLanguage = code;
	}

	public static string Get(string key)
	{
		return Get(key, DEFAULT_SHEET);
	}

	/// <summary>
	/// The text in the current language; a key the sheet lacks comes back as it is.
	/// </summary>
	public static string Get(string key, string sheet)
	{
		string[][] rows;
		if (!s_sheets.TryGetValue(sheet, out rows))
		{
			rows = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, sheet + ".tsv")).Select(line => line.Split('\t')).ToArray();
			s_sheets[sheet] = rows;
		}

		int nColumn = Array.IndexOf(rows[0], s_emLanguage.ToString());
		string[] row = rows.FirstOrDefault(r => r[0] == key);
		return (row != null && nColumn > 0 && nColumn < row.Length) ? row[nColumn] : key;
	}
}
