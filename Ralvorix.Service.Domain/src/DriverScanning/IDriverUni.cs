/*
 * Gives each implementation a unique string form and an integer key.
 */
namespace Ralvorix.Service.Domain.DriverScanning
{
    public interface IDriverUni
    {
        string ToUniqueString();
        int GetKey();
    }
}
