/*
 * Actions for messages sent from the on-premises side to LEC, grouped in bands: zero to seven for
 * data and status, fifty for a finished scan, 100 to 104 for acknowledgements, and 200 for
 * unknown.
 */
namespace Ralvorix.Service.Domain.Lec.Enums
{
    public enum OnPremToLecMessageAction
    {
        Error = 0,
        Insert = 1,
        Update = 2,
        Delete = 3,
        ScanningQueueStatus = 4,
        InstallationData = 5,
        ScanningServerStatus = 6,
        UserDefinedReportData = 7,
        ScanFinished = 50,
        BulkAck = 100,
        InsertAck = 101,
        UpdateAck = 102,
        DeleteAck = 103,
        ActionAck = 104,
        Unknown = 200
    }
}
