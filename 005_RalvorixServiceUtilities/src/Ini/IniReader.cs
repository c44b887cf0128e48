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
			// Only '\n' splits lines, so on CRLF text each value keeps a trailing '\r'.
			List<string> list = iniContent.TrimEnd('\n').Split('\n').ToList();
			foreach (string item in list)
			{
				if (item.Contains('='))
				{
					// With several '=' the value is the last piece, so "a=b=c" maps "a" to "c".
					List<string> list2 = item.Split('=').ToList();
					// Keys are lowercased and not trimmed; a repeated key throws on Add.
					result.Add(list2.First().ToLowerInvariant(), list2.Last());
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
