// Stand-in for the I2 Localization kit (not I2 itself): the current language, and term lookup in
// the game's term table Terms.csv (header Key,English,Swedish) next to the build output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		public delegate void OnLocalizeCallback();
		/// <summary>Raised each time CurrentLanguage is set; handlers on destroyed objects are dropped.</summary>
		public static event OnLocalizeCallback OnLocalizeEvent;

		static string current = "English";
		static List<string> languages;
		static Dictionary<string, string[]> terms;

		public static string CurrentLanguage
		{
			get { return current; }
			set
			{
				current = value;
				if (OnLocalizeEvent == null) return;
				foreach (OnLocalizeCallback d in OnLocalizeEvent.GetInvocationList())
				{
					UnityEngine.Object owner = d.Target as UnityEngine.Object;
					if (d.Target is UnityEngine.Object && owner == null) { OnLocalizeEvent -= d; continue; }
					d();
				}
			}
		}

		/// <summary>The term in the current language (the first language if that one is not in the
		/// table); null for a term the table does not hold, as with no translation.</summary>
		public static string GetTermTranslation(string term)
		{
			Load();
			string[] row;
			if (term == null || !terms.TryGetValue(term, out row)) return null;
			int col = Math.Max(0, languages.IndexOf(current));
			return col < row.Length && row[col].Length > 0 ? row[col] : null;
		}

		static void Load()
		{
			if (terms != null) return;
			terms = new Dictionary<string, string[]>();
			languages = new List<string>();
			string path = Path.Combine(AppContext.BaseDirectory, "Terms.csv");
			if (!File.Exists(path)) { UnityEngine.Debug.LogWarning("No term table at " + path); return; }
			bool header = true;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				if (line.Trim().Length == 0) continue;
				List<string> cells = SplitCsv(line);
				if (header) { languages.AddRange(cells.GetRange(1, cells.Count - 1)); header = false; continue; }
				terms[cells[0]] = cells.GetRange(1, cells.Count - 1).ToArray();
			}
		}

		static List<string> SplitCsv(string line)
		{
			List<string> cells = new List<string>();
			StringBuilder cell = new StringBuilder();
			bool quoted = false;
			for (int i = 0; i < line.Length; i++)
			{
				char c = line[i];
				if (quoted)
				{
					if (c == '"' && i + 1 < line.Length && line[i + 1] == '"') { cell.Append('"'); i++; }
					else if (c == '"') quoted = false;
					else cell.Append(c);
				}
				else if (c == '"') quoted = true;
				else if (c == ',') { cells.Add(cell.ToString()); cell.Clear(); }
				else cell.Append(c);
			}
			cells.Add(cell.ToString());
			return cells;
		}
	}
}
