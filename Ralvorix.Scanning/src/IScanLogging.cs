/*
 * Declares the scanner's logging entry points: exceptions written to file, debug messages tied to
 * a scanning asset, and messages grouped under a named section. Several overloads differ only in
 * which of asset, exception and message they take.
 */
using Ralvorix.Service.Domain.Scanning;
using System;

namespace Ralvorix.Scanning
{
    public interface IScanLogging
    {
        void LogToFile(Exception exception, string section = null);

        void LogDebug(string section, IScanningAsset scanningAsset, string message);

        void LogToFile(IScanningAsset scanningAsset, Exception e, string message);

        void LogSection(string section, string message);

        void LogSection(string section, IScanningAsset scanningAsset, Exception ex);
       
        void DBG(IScanningAsset scanningAsset, string message);

        void DBG(IScanningAsset scanningAsset, Exception ex, string message);

        void LogToFile(IScanningAsset scanningAsset, Exception e);
    }
}
