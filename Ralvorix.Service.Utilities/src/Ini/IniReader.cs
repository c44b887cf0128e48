using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Ralvorix.Service.Utilities.Ini
{
	public class IniReader
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]

		private readonly Dictionary<string, string> values;

		public IniReader(string iniContent)
		{
			values = ParseContent(iniContent);
		}

		private Dictionary<string, string> ParseContent(string iniContent)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			// CRLF line endings are normalised to '\n' before lines are split.
			List<string> list = iniContent.Replace("\r\n", "\n").TrimEnd('\n').Split('\n').ToList();
			foreach (string item in list)
			{
				if (item.Contains('='))
				{
					// Only the first '=' splits, so "a=b=c" maps "a" to "b=c".
					List<string> list2 = item.Split(new[] { '=' }, 2).ToList();
					// Keys are trimmed and lowercased; a repeated key throws on Add.
					result.Add(list2.First().Trim().ToLowerInvariant(), list2.Last());
				}
			}
			return result;
		}

		public string GetValue(string key)
		{
			// Lookup is case-insensitive because stored keys are lowercased.
			if (values.ContainsKey(key.ToLowerInvariant()))
			{
				return values[key.ToLowerInvariant()];
			}
			return null;
		}
	}
}
