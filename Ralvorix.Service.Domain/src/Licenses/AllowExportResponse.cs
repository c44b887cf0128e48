/*
 * The result of an export permission check: a flag and a message, settable only through the
 * constructors.
 */
namespace Ralvorix.Service.Domain.Licenses;

public class AllowExportResponse
{
    private bool _isAllowed;
    private string _message;

    public AllowExportResponse(bool isAllowed, string message)
    {
        IsAllowed = isAllowed;
        Message = message;
    }

    /// <summary>
    /// With no arguments, the result means allowed with an empty message, so a default instance
    /// permits export.
    /// </summary>
    public AllowExportResponse()
    {
        IsAllowed = true;
        Message = string.Empty;
    }

    public bool IsAllowed
    {
        get => _isAllowed;
        private set => _isAllowed = value;
    }

    public string Message
    {
        get => _message;
        private set => _message = value;
    }
}
