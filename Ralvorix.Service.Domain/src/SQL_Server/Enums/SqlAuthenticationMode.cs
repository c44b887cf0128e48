namespace Ralvorix.Service.Domain.SQL_Server.Enums
{
    /// <summary>
    /// Numbers must match the server's values.
    /// </summary>
    public enum SqlAuthenticationMode
    {
        /// <summary>
        /// Should not happen with WMI query, as it uses enums from the server
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Windows Authentication Mode
        /// </summary>
        Windows = 1,
        /// <summary>
        /// Mixed Mode (Windows Authentication and SQL Server Authentication)
        /// </summary>
        Mixed = 2,
        WindowsAuth = Windows,
        WindowsAndSqlAuth = Mixed
    }
}
