/// <summary>
/// Internal contracts: one runs an action, the other holds a value that can be checked, read and
/// released.
/// </summary>
internal interface IInternalMarker
{
    void Execute();
}

internal interface IInternalHandle
{
    bool HasValue();
    object GetValue();
    void Release();
}
