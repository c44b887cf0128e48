/*
 * Connection outcomes pinned to values 0 through 5, each carrying display text in a Description
 * attribute. None is the zero default and is shown as Undefined.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Enums
{
    public enum CitrixConnectionResult
    {
        #pragma warning disable CS1591
        [Description("Undefined")]
        None = 0,
        [Description("Success")]
        Success = 1,
        [Description("Host is a slave")]
        IsSlave = 2,
        [Description("Connection failure")]
        Failure = 3,
        [Description("Invalid credentials")]
        InvalidCredentials = 4,
        [Description("Connected but scan failed")]
        ScanFailed = 5
        #pragma warning restore CS1591
    }
}
