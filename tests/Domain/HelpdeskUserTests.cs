/*
 * Builds a one-row DataTable with the helpdesk user columns and checks that User reads the login
 * column into UserName and the full-name column into Name.
 */
using System.Data;
using Ralvorix.Service.Domain.Helpdesk;
using Xunit;

namespace Ralvorix.Tests.Domain
{
    public class HelpdeskUserTests
    {
        [Fact]
        public void UserRowGivesTheLoginAsUserNameAndTheFullNameAsName()
        {
            var table = new DataTable();
            foreach (var column in new[] { "UserEmail", "UserName", "UserFullname", "UserDomain" })
                table.Columns.Add(column);
            table.Columns.Add("UserID", typeof(int));
            // Values fill the columns in the order they were added, so 7 lands in UserID.
            var row = table.Rows.Add("jdoe@corp.local", "jdoe", "John Doe", "CORP", 7);

            var user = new User(row);

            Assert.Equal("jdoe", user.UserName);
            Assert.Equal("John Doe", user.Name);
        }
    }
}
