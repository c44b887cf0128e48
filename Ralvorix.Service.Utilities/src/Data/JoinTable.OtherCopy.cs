/*
 * Describes one join: the joined table, its foreign key column and the column that key refers to,
 * plus a base table name that can still be changed after construction.
 */
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.Data
{
    public class JoinTable
    {
        #region private fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _tableName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _foreignKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _referencedKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _baseTableName;
        #endregion

        public JoinTable(string tableName, string foreignKey, string referencedKey = null, string baseTableName = null)
        {
            _tableName = tableName;
            _foreignKey = foreignKey;
            // Without a referencedKey, the foreign key name is used for both sides of the join.
            _referencedKey = referencedKey ?? foreignKey;

            // Set through the property, which is the only member that can change after
            // construction.
            BaseTableName = baseTableName;
        }

        public string TableName { get { return _tableName; } }
        public string ForeignKey { get { return _foreignKey; } }
        public string ReferencedKey { get { return _referencedKey; } }
        public string BaseTableName { get { return _baseTableName; } set { _baseTableName = value; } }
    }
}
