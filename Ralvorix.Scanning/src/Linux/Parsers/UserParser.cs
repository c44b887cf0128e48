/*
 * Reads UID bounds from login-definition lines and turns colon-separated passwd entries into
 * LinuxUser records. ParseUsersUidMinMaxCommand builds the UserUidMinMaxDto that must be passed to
 * ParseUsersFromGetentPasswd, which uses it to label each account as system or non-system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Utilities;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class UserParser : IUserParser
    {
        public UserParser()
        {
        }
        
        /// <summary>
        /// The first line containing the key anywhere, as a substring, is used. int.Parse throws
        /// FormatException when the text left after removing the key isn't a plain integer.
        /// </summary>
        public UserUidMinMaxDto ParseUsersUidMinMaxCommand(string usersUidMinMaxCommandResult)
        {
            var list = usersUidMinMaxCommandResult.Split('\n').ToList();
            list.RemoveAll(x => x == string.Empty);

            // Each value comes from the line holding its key. The key text is stripped from it and
            // the rest is parsed. If no such line exists, GetKeyLoginDefValue throws on the null
            // input.
            var minValue = GetKeyLoginDefValue(list.FirstOrDefault(x => x.Contains(Constants.ConfigLoginKeyNames.UidMin)), Constants.ConfigLoginKeyNames.UidMin);
            var maxValue = GetKeyLoginDefValue(list.FirstOrDefault(x => x.Contains(Constants.ConfigLoginKeyNames.UidMax)), Constants.ConfigLoginKeyNames.UidMax);

            return new UserUidMinMaxDto
            {
                UidMin = int.Parse(minValue),
                UidMax = int.Parse(maxValue)
            };
        }
        
        public List<LinuxUser> ParseUsersFromGetentPasswd(string usersCommandResult, UserUidMinMaxDto userUidMinMax)
        {
            var getentStr = usersCommandResult.Split('\n').ToList();
            getentStr.RemoveAll(x => x == string.Empty);

            //           user:password:uid :gid  :pass :home_dir   :shell
            //           root:x       :0   :0    :root :/root      :/bin/bash
            //           daemon:x     :1   :1    :pass :/usr/sbin  :/usr/sbin/nologin
            //           bin:x        :2   :2    :bin  :/bin       :/usr/sbin/nologin

            var users = new List<LinuxUser>();
            foreach (var user in getentStr)
            {
                // Each entry needs at least seven colon-separated fields, or indexing throws
                // ArgumentOutOfRangeException. A non-numeric uid or gid makes int.Parse throw,
                // which ends the whole parse.
                var userInfo = user.Split(':').ToList();
                var linuxUser = new LinuxUser
                {
                    UserName = userInfo[0],
                    UserId = int.Parse(userInfo[2]),
                    GroupId = int.Parse(userInfo[3]),
                    Comment = userInfo[4],
                    HomeDirectory = userInfo[5],
                    LoginShell = userInfo[6],
                };
                // Both bounds are inclusive: with UidMin 1000 and UidMax 60000, uids 1000 and
                // 60000 are NON_SYSTEM, while 0 and 65534 are SYSTEM. Type stores the
                // GetDescription text, not the enum value.
                var isInNormalRange = linuxUser.UserId >= userUidMinMax.UidMin && linuxUser.UserId <= userUidMinMax.UidMax;
                linuxUser.Type = isInNormalRange ? UserType.NON_SYSTEM.GetDescription() : UserType.SYSTEM.GetDescription(); // choose a corresponding type

                users.Add(linuxUser);
            }

            return users;
        }

        private static string GetKeyLoginDefValue(string source, string key)
        {
            // Every occurrence of the key is removed, not only a leading one.
            return source.Replace(key, string.Empty).Trim();
        }
    }
}
