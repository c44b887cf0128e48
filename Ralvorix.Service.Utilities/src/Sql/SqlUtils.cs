/*
 * Helpers for SQL Server version strings, SQL date ranges and stripping matched segments from SQL
 * text. The static table maps version prefixes to labels. GetSqlServerVersion takes the first key
 * the version starts with, in the table's enumeration order. For unmatched versions it compares
 * the leading number against the first key's leading number.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;

namespace Ralvorix.Service.Utilities.Sql;

public static class SqlUtils
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static readonly Dictionary<string, string> databaseLevelMatrix;

    /// <summary>
    /// Twelve prefix-to-label entries; the first key's leading dot-separated part must parse as an
    /// int, because GetSqlServerVersion reads it with int.Parse.
    /// </summary>
    static SqlUtils()
    {
        Dictionary<string, string> dictionary = new()
        {
            {
                em.arv(815500405),
                em.arv(815500411)
            },
            {
                em.arv(815500398),
                em.arv(815500372)
            },
            {
                em.arv(815500379),
                em.arv(815500353)
            },
            {
                em.arv(815500340),
                em.arv(815500346)
            },
            {
                em.arv(815500321),
                em.arv(815500311)
            },
            {
                em.arv(815500314),
                em.arv(815500288)
            },
            {
                em.arv(815500535),
                em.arv(815500538)
            },
            {
                em.arv(815500524),
                em.arv(815500498)
            },
            {
                em.arv(815500505),
                em.arv(815500494)
            },
            {
                em.arv(815500469),
                em.arv(815500474)
            },
            {
                em.arv(815500449),
                em.arv(815500438)
            },
            {
                em.arv(815500446),
                em.arv(815500446)
            }
        };
        databaseLevelMatrix = dictionary;
    }
    public static string GenerateSpLevelForSqlServer2016(string version)
    {
        string text = string.Empty;
        // A result comes only from versions that start with em.arv(815500420) and have at least
        // three dot-separated parts. The result is the second part when it differs from
        // em.arv(815507852); else it is em.arv(815509480) or empty, depending on whether the third
        // part starts with em.arv(815500429). All other inputs give empty, and a null version
        // throws.
        string[] array = version.Split('.');
        if (version.StartsWith(em.arv(815500420)) && array.Length >= 3)
        {
            if (array[1] != em.arv(815507852))
            {
                text = array[1];
            }
            else
            {
                text = (array[2].StartsWith(em.arv(815500429)) ? em.arv(815509480) : string.Empty);
            }
        }
        return text;
    }
    public static string? GetSqlServerVersion(string version)
    {
        string text = null;
        // A null version throws here; an empty version, or one that neither matches nor is newer,
        // returns null.
        version = version.Trim();
        if (!string.IsNullOrEmpty(version))
        {
            // The lookup runs twice, once to test and once to read the value. If no key matches
            // but the first segment parses above the first key's leading number N, the first label
            // plus em.arv(815500131) is returned, so any version starting above N gets it.
            if (!string.IsNullOrEmpty(databaseLevelMatrix.FirstOrDefault(req => version.StartsWith(req.Key)).Key))
            {
                text = em.arv(815500149) + databaseLevelMatrix.FirstOrDefault(req => version.StartsWith(req.Key)).Value;
            }
            else if (int.TryParse(version.Split('.')[0], out var num) && num > int.Parse(databaseLevelMatrix.First().Key.Split('.')[0]))
            {
                text = em.arv(815500149) + databaseLevelMatrix.First().Value + em.arv(815500131);
            }
        }
        return text;
    }

    public static bool IsValidSqlDate(DateTime input)
    {
        try
        {
            // The comparison converts input to SqlDateTime, which throws for dates outside the
            // SqlDateTime range; the catch turns that into false.
            return (bool)(input >= SqlDateTime.MinValue && input <= SqlDateTime.MaxValue);
        }
        catch
        {
            return false;
        }
    }
    public static string RemoveComments(string input, bool preservePositions, bool removeLiterals = false)
    {
        // Each match of the outer pattern in input is rewritten on its own. With
        // preservePositions, every inner-pattern match within it becomes spaces of the same
        // length, so offsets into input stay valid, or em.arv(815500085) when removeLiterals is
        // set. Without preservePositions the inner matches are deleted and the segment trimmed,
        // and removeLiterals has no effect.
        Regex regex = new (em.arv(815500126), RegexOptions.None, TimeSpan.FromSeconds(30.0));
        return Regex.Replace(input, em.arv(815500098), delegate(Match m)
        {
            string value = m.Value;
            MatchCollection matchCollection = regex.Matches(value);
            if (preservePositions)
            {
                foreach (Match item in matchCollection)
                {
                    string value2 = item.Value;
                    string newValue = removeLiterals ? em.arv(815500085) : new string(' ', value2.Length);
                    // Escaped match text is used as the pattern, so every identical occurrence in
                    // the segment is replaced at once; each regex call times out after 30 seconds.
                    value = Regex.Replace(value, Regex.Escape(value2), newValue, RegexOptions.IgnorePatternWhitespace, TimeSpan.FromSeconds(30.0));
                }

                return value;
            }
            foreach (Match item2 in matchCollection)
            {
                value = Regex.Replace(value, Regex.Escape(item2.Value), string.Empty, RegexOptions.IgnorePatternWhitespace, TimeSpan.FromSeconds(30.0));
            }

            return value.Trim();
        }, RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace, TimeSpan.FromSeconds(30.0));
    }
}
