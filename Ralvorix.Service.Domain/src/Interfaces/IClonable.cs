/*
 * Contract for reference types that return a copy of themselves from Clone.
 */
namespace Ralvorix.Service.Domain.Interfaces
{
    public interface IClonable <T> where T : class
    {
        T Clone();
    }
}
