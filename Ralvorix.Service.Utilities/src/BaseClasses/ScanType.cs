/*
 * Lists the two platform kinds; RowData compares the database platform against Linux.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public enum ScanType
    {
        Linux,
        Mac
    }
}
