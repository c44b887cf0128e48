/*
 * Lists the three accepted subtype table names and checks a name against them.
 */
using System;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public static class AdSubtypeTable
    {
        public const string Users = "tblADUsers";
        public const string Groups = "tblADGroups";
        public const string Computers = "tblADComputers";

        private static readonly string[] ValidTableNames = { Users, Groups, Computers };

        public static bool IsValid(string tableName)
        {
            // Uses an exact, case-sensitive match. "tblADUsers" is found at index 0 and returns
            // true, while "tbladusers" or null gives -1 and returns false.
            return Array.IndexOf(ValidTableNames, tableName) >= 0;
        }
    }
}
