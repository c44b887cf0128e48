namespace Ralvorix.Service.Domain.Recognition;

/// <summary>
///     Holds the operation mode information
/// </summary>
public class OperationMode
{
    /// <summary>
    /// Plain holder; the id, value and description are not checked against each other.
    /// </summary>
    private string _value;
    private string _description;
    private int _id;

    /// <summary>
    ///     Get/Set The value of the operation mode
    /// </summary>
    public string Value
    {
        get => _value;
        set => _value = value;
    }

    /// <summary>
    ///     Get/SetThe description
    /// </summary>
    public string Description
    {
        get => _description;
        set => _description = value;
    }

    /// <summary>
    ///     Get/Set The id
    /// </summary>
    public int Id
    {
        get => _id;
        set => _id = value;
    }
}
