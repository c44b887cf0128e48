/*
 * Holds one logon: a time, a user string and an Ssid, with UserName deriving the bare name from
 * User.
 */
using System;
using System.Linq;

namespace Ralvorix.Service.Domain.Users
{
    public class UserLogon
    {
        private DateTime _time;
        private string _user;
        private string _ssid;

        public UserLogon()
        {
        }

        public DateTime Time
        {
            get
            {
                return _time;
            }

            set
            {
                _time = value;
            }
        }

        public string User
        {
            get
            {
                return _user;
            }

            set
            {
                _user = value;
            }
        }

        public string Ssid
        {
            get
            {
                return _ssid;
            }

            set
            {
                _ssid = value;
            }
        }

        public string UserName
        {
            get
            {
                return User.Split('\\').LastOrDefault();
            }
        }
    }
}
