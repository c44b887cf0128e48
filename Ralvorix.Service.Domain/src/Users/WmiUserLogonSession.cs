/*
 * Carries the date from WmiLogonSession and the domain and user name from WmiUserLogon, together
 * with the logon id. It is one flat object with plain getters and setters and no logic.
 */
using System;

namespace Ralvorix.Service.Domain.Users
{
    public class WmiUserLogonSession
    {
        /// <summary>
        /// Non-nullable, so an unset date reads DateTime.MinValue while the string fields stay null
        /// until set.
        /// </summary>
        private DateTime _date;
        private string _userdomain;
        private string _username;
        private string _logonId;

        public WmiUserLogonSession()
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

        public string Userdomain
        {
            get
            {
                return _userdomain;
            }

            set
            {
                _userdomain = value;
            }
        }

        public string Username
        {
            get
            {
                return _username;
            }

            set
            {
                _username = value;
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
