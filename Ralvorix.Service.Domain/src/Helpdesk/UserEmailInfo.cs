/*
 * Pairs a user ID with one email address and its display name. The constructor assigns through the
 * setters, and all three values stay writable afterwards with no checks on empty or null text.
 */
namespace Ralvorix.Service.Domain.Helpdesk
{
    public class UserEmailInfo
    {
        private int _userId;
        private string _address;
        private string _displayname;

        public UserEmailInfo(int userId, string address, string displayname)
        {
            UserId = userId;
            Address = address;
            Displayname = displayname;
        }

        public int UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string Displayname
        {
            get { return _displayname; }
            set { _displayname = value; }
        }

    }
}
