// Stands in for the Bad Word Filter asset (Crosstales.BWF): the bad-word manager over the word
// lists that ship beside the assembly (BWF/*.txt, one word a line; whole words, any case).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Crosstales.BWF.Model
{
	[Flags]
	public enum ManagerMask
	{
		BadWord = 1,
	}
}

namespace Crosstales.BWF
{
	using Crosstales.BWF.Model;

	public static class BWFManager
	{
		/// <summary>
		/// Each source is a file in the word-list folder, named without ".txt"; the stand-in ships
		/// one source, "badwords".
		/// </summary>
		static Dictionary<string, Regex> s_dicSources;

		static Dictionary<string, Regex> Sources
		{
			get
			{
				if (s_dicSources == null)
				{
					s_dicSources = new Dictionary<string, Regex>(StringComparer.OrdinalIgnoreCase);
					string strDir = Path.Combine(AppContext.BaseDirectory, "BWF");
					foreach (string strFile in Directory.Exists(strDir) ? Directory.GetFiles(strDir, "*.txt") : new string[0])
					{
						string[] arrWords = File.ReadAllLines(strFile).Select(s => s.Trim()).Where(s => s.Length > 0 && !s.StartsWith("#")).ToArray();
						if (arrWords.Length > 0)
						{
							s_dicSources[Path.GetFileNameWithoutExtension(strFile)] = new Regex(@"\b(" + string.Join("|", arrWords.Select(Regex.Escape)) + @")\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
						}
					}
				}
				return s_dicSources;
			}
		}

		static IEnumerable<Regex> Pick(string[] sources)
		{
			if (sources == null || sources.Length == 0)
			{
				return Sources.Values;
			}
			return sources.Where(Sources.ContainsKey).Select(s => Sources[s]);
		}

		/// <summary>
		/// True when the text holds a bad word of the given sources (none given: all sources).
		/// </summary>
		public static bool Contains(string text, ManagerMask mask, string[] sources)
		{
			if (string.IsNullOrEmpty(text) || (mask & ManagerMask.BadWord) == 0)
			{
				return false;
			}
			return Pick(sources).Any(r => r.IsMatch(text));
		}

		/// <summary>
		/// Returns the text with every bad word of all sources replaced by as many '*'.
		/// </summary>
		public static string ReplaceAll(string text, ManagerMask mask)
		{
			if (string.IsNullOrEmpty(text) || (mask & ManagerMask.BadWord) == 0)
			{
				return text;
			}
			foreach (Regex r in Sources.Values)
			{
				text = r.Replace(text, m => new string('*', m.Length));
			}
			return text;
		}
	}
}
