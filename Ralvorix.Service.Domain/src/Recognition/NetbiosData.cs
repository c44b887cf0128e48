namespace Ralvorix.Service.Domain.Recognition;

/// <summary>
///     Holds the name of the device in netbios domain.
/// </summary>
public class NetbiosData
{
    private string _nameInDomain;
    private string _hostName;

    /// <summary>
    /// Both names start as null, so a new instance counts as empty.
    /// </summary>
    public NetbiosData() { }


    /// <summary>
    ///     Gets or sets the name in domain.
    /// </summary>
    /// <value>The name in domain.</value>
    public string NameInDomain
    {
        get => _nameInDomain;
        set => _nameInDomain = value;
    }

    /// <summary>
    ///     Gets or sets the host name.
    /// </summary>
    /// <value>The host name.</value>
    public string HostName
    {
        get => _hostName;
        set => _hostName = value;
    }


    /// <summary>
    /// Empty only when both names are null or empty; whitespace counts as content.
    /// </summary>
    public bool IsEmpty()
    {
        return string.IsNullOrEmpty(_hostName) && string.IsNullOrEmpty(_nameInDomain);
    }
}
