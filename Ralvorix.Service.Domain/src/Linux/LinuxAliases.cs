/*
 * Holds a per-instance lookup table that folds many alias strings onto fewer type strings, so
 * callers can translate an alias by key. Each new object builds its own dictionary, and nothing
 * else in the class reads or changes it.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxAliases
    {
        /// <summary>
        /// Sixty-five distinct keys map onto thirty values, two or three aliases each; ALIAS_01,
        /// ALIAS_02 and ALIAS_03 all yield TYPE_01. The default comparer is ordinal and
        /// case-sensitive, the indexer throws KeyNotFoundException for an unknown key while
        /// TryGetValue returns false, and a repeated key here would make construction throw
        /// ArgumentException. Readonly fixes only the reference, so entries stay mutable.
        /// </summary>
        public readonly Dictionary<string, string> LshwchassisTypes = new Dictionary<string, string>()
        {
            {"ALIAS_01", "TYPE_01"},
            {"ALIAS_02", "TYPE_01"},
            {"ALIAS_03", "TYPE_01"},
            {"ALIAS_04", "TYPE_02"},
            {"ALIAS_05", "TYPE_02"},
            {"ALIAS_06", "TYPE_03"},
            {"ALIAS_07", "TYPE_03"},
            {"ALIAS_08", "TYPE_04"},
            {"ALIAS_09", "TYPE_04"},
            {"ALIAS_10", "TYPE_05"},
            {"ALIAS_11", "TYPE_05"},
            {"ALIAS_12", "TYPE_05"},
            {"ALIAS_13", "TYPE_06"},
            {"ALIAS_14", "TYPE_06"},
            {"ALIAS_15", "TYPE_07"},
            {"ALIAS_16", "TYPE_07"},
            {"ALIAS_17", "TYPE_08"},
            {"ALIAS_18", "TYPE_08"},
            {"ALIAS_19", "TYPE_09"},
            {"ALIAS_20", "TYPE_09"},
            {"ALIAS_21", "TYPE_09"},
            {"ALIAS_22", "TYPE_10"},
            {"ALIAS_23", "TYPE_10"},
            {"ALIAS_24", "TYPE_11"},
            {"ALIAS_25", "TYPE_11"},
            {"ALIAS_26", "TYPE_12"},
            {"ALIAS_27", "TYPE_12"},
            {"ALIAS_28", "TYPE_13"},
            {"ALIAS_29", "TYPE_13"},
            {"ALIAS_30", "TYPE_14"},
            {"ALIAS_31", "TYPE_14"},
            {"ALIAS_32", "TYPE_15"},
            {"ALIAS_33", "TYPE_15"},
            {"ALIAS_34", "TYPE_16"},
            {"ALIAS_35", "TYPE_16"},
            {"ALIAS_36", "TYPE_17"},
            {"ALIAS_37", "TYPE_17"},
            {"ALIAS_38", "TYPE_18"},
            {"ALIAS_39", "TYPE_18"},
            {"ALIAS_40", "TYPE_19"},
            {"ALIAS_41", "TYPE_19"},
            {"ALIAS_42", "TYPE_20"},
            {"ALIAS_43", "TYPE_20"},
            {"ALIAS_44", "TYPE_20"},
            {"ALIAS_45", "TYPE_21"},
            {"ALIAS_46", "TYPE_21"},
            {"ALIAS_47", "TYPE_22"},
            {"ALIAS_48", "TYPE_22"},
            {"ALIAS_49", "TYPE_23"},
            {"ALIAS_50", "TYPE_23"},
            {"ALIAS_51", "TYPE_23"},
            {"ALIAS_52", "TYPE_24"},
            {"ALIAS_53", "TYPE_24"},
            {"ALIAS_54", "TYPE_25"},
            {"ALIAS_55", "TYPE_25"},
            {"ALIAS_56", "TYPE_26"},
            {"ALIAS_57", "TYPE_26"},
            {"ALIAS_58", "TYPE_27"},
            {"ALIAS_59", "TYPE_27"},
            {"ALIAS_60", "TYPE_28"},
            {"ALIAS_61", "TYPE_28"},
            {"ALIAS_62", "TYPE_29"},
            {"ALIAS_63", "TYPE_29"},
            {"ALIAS_64", "TYPE_30"},
            {"ALIAS_65", "TYPE_30"}
        };

        /// <summary>
        /// The constructor does no work; the field initializer fills the table before this body
        /// runs.
        /// </summary>
        public LinuxAliases()
        {
        }
    }
}
