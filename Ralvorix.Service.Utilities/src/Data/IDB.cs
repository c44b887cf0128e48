using System.Data;
using System.Data.Common;

namespace Ralvorix.Service.Utilities.Data
{
    /// <summary>
    /// The database the service works against: its connection string, and commands and parameters
    /// made for it.
    /// </summary>
    public interface IDB
    {
        string ConnectionString { get; }

        DbCommand NewDbCommand();

        DbCommand NewDbCommand(string commandText, IDbConnection connection);

        void OpenConn(IDbConnection connection);

        void AddParameterWithValue(DbCommand command, string name, object value);
    }
}
