/*
 * Pairs a logon id string with a non-nullable date, which reads DateTime.MinValue until set, with
 * no logic.
 */
using System;

namespace Ralvorix.Service.Domain.Users
{
    public class WmiLogonSession
    {
        private DateTime _date;
        /// <summary>
        /// LogonId is the one property this class shares with WmiUserLogon.
        /// </summary>
        private string _logonId;

        public WmiLogonSession()
        {
        }

        public DateTime Date
        {
            get
            {
                return _date;
            }

            set
            {
                _date = value;
            }
        }

        public string LogonId
        {
            get
            {
                return _logonId;
            }

            set
            {
                _logonId = value;
            }
        }
    }
}
