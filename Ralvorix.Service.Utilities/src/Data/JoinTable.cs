using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Utilities.Data
{
    /// <summary>
    /// Represents a join table
    /// </summary>
    public class JoinTable
    {
        /// <summary>
        /// When no referenced key is given, it takes the same name as the foreign key.
        /// </summary>
        public JoinTable(string tableName, string foreignKey, string referencedKey = null)
        {
            this.TableName = tableName;
            this.ForeignKey = foreignKey;
            this.ReferencedKey = referencedKey ?? foreignKey;
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public string TableName { get; }

        /// <summary>
        /// Gets the foreign key.
        /// </summary>
        /// <value>The foreign key.</value>
        public string ForeignKey { get; }

        /// <summary>
        /// Gets the referenced key.
        /// </summary>
        /// <value>The referenced key.</value>
        public string ReferencedKey { get; }
    }
}
