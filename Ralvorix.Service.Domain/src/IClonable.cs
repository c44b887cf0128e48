namespace Ralvorix.Service.Domain;

/// <summary>
/// Marks a class whose instances can be cloned.
/// </summary>
public interface IClonable<T> where T : class
{
    /// <summary>
    /// Returns a copy of this instance.
    /// </summary>
    T Clone();
}
