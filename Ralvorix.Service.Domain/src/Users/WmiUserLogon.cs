/*
 * Holds a domain, a user name and a logon id as plain strings, each null until set, with no
 * checks.
 */
namespace Ralvorix.Service.Domain.Users
{
    public class WmiUserLogon
    {
        private string _userdomain;
        private string _username;
        /// <summary>
        /// LogonId is the only property this class shares with WmiLogonSession, and nothing here
        /// joins the two.
        /// </summary>
        private string _logonId;

        public WmiUserLogon()
        {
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
