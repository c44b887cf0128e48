/*
 * Reads a user's email, full name, user name, domain and ID out of one DataRow in the constructor
 * and exposes them as read-only values that cannot change afterwards.
 */
using System.Data;
using Ralvorix.Service.Utilities;

namespace Ralvorix.Service.Domain.Helpdesk
{
    public class User
    {
        private readonly string _email;
        private readonly string _username;
        private readonly string _name;
        private readonly string _userDomain;
        private readonly int _id;
        
        /// <summary>
        /// The row must contain the columns UserEmail, UserFullname, UserName, UserDomain and
        /// UserID, because DataRow's name indexer throws ArgumentException for a missing column.
        /// Each value passes through SimpleUtils before it is stored.
        /// </summary>
        public User(DataRow row)
        {
            _email = SimpleUtils.FixDbNull<string>(row["UserEmail"]);
            _name = SimpleUtils.FixDbNull<string>(row["UserFullname"]);
            _username = SimpleUtils.FixDbNull<string>(row["UserName"]);
            _userDomain = SimpleUtils.FixDbNull<string>(row["UserDomain"]);
            _id = SimpleUtils.FixDbNullInt(row["UserID"]);
        }

        public string Email
        {
            get { return _email; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string UserName
        {
            get { return _username; }
        }

        public string UserDomain
        {
            get { return _userDomain; }
        }

        public int Id
        {
            get { return _id; }
        }
    }
}
