using System.Collections.Generic;
using System.Linq;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class GroupParser : IGroupParser
    {
        #region Public Methods

        /// <summary>
        /// Each line must have at least four colon-separated fields and a numeric GroupId; if not,
        /// an exception is thrown. Empty lines are skipped.
        /// </summary>
        public List<LinuxGroup> ParseGroupsFromGetentGroup(string groupsCommandResult)
        {
            // Example: root:x:0:root,daemon,sys,adm,mem,disk,wheel
            var lines = groupsCommandResult.Split('\n').ToList();
            // This marker line means there was no group data, and it is removed before parsing.
            lines.RemoveAll(e => e == "NO_ETC_GROUP");
            lines.RemoveAll(e => string.IsNullOrWhiteSpace(e));
            var groups = new List<LinuxGroup>();

            foreach (var line in lines)
            {
                List<string> lineSplit = line.Split(':').ToList();
                var group = new LinuxGroup
                {
                    Name = lineSplit[0],
                    GroupId = int.Parse(lineSplit[2]),
                    UserNames = lineSplit[3].Split(',').ToList()
                };

                // A group with no members gives one empty name, which is removed here, so the
                // member list ends up empty.
                group.UserNames.RemoveAll(e => string.IsNullOrEmpty(e.Trim()));
                groups.Add(group);
            }

            return groups;
        }

        #endregion
    }
}
