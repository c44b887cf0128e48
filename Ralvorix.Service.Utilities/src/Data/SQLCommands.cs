namespace Ralvorix.Service.Utilities.Data
{
    using System.Data.Common;

    /// <summary>
    /// Class to hold database commands
    /// </summary>
    public class SQLCommands
    {
        public DbCommand DBDeleteCommand;

        public DbCommand DBInsertCommand;

        public DbCommand DBUpdateCommand;

        /// <summary>
        /// Prevent instantiation of SQLCommands from anywhere
        /// but inside 
        /// </summary>
        /// <param name="db">Database context</param>
        private SQLCommands(IDB db)
        {
            // Each command is a separate object from the same IDB, so they can be configured
            // independently.
            this.DBDeleteCommand = db.NewDbCommand();
            this.DBInsertCommand = db.NewDbCommand();
            this.DBUpdateCommand = db.NewDbCommand();
        }

        /// <summary>
        /// Factory function to create SQLCommands
        /// </summary>
        /// <param name="db">Database context</param>
        /// <returns>
        /// New instance of SQLCOmmands
        /// </returns>
        public static SQLCommands Create(IDB db)
        {
            var result = new SQLCommands(db);
            return result;
        }
    }
}
