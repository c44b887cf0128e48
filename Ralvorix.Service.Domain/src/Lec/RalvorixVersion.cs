/*
 * Holds a version string for an environment with a StartingFrom date and a message. Each property
 * only wraps a field, with no parsing or validation.
 */
namespace Ralvorix.Service.Domain.Lec;

public class RalvorixVersion
{
    private string _environment;
    private string _version;
    private DateTime _startingFrom;
    private string _message;

    public string Environment
    {
        get => _environment;
        set => _environment = value;
    }

    public string Version
    {
        get => _version;
        set => _version = value;
    }

    /// <summary>
    /// Reads as DateTime.MinValue if never set.
    /// </summary>
    public DateTime StartingFrom
    {
        get => _startingFrom;
        set => _startingFrom = value;
    }

    public string Message
    {
        get => _message;
        set => _message = value;
    }
}
