namespace Ralvorix.Service.Logging
{
    public interface IHasLoggingDescription
    {
        /// <summary>
        /// Prepended verbatim to log messages about this asset.
        /// </summary>
        string LoggingDescription { get; }
    }
}
