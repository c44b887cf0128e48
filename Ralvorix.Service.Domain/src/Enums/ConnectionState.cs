/*
 * Connection states pinned to 1 through 3; zero names none.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum ConnectionState
    {
        Connected = 1,
        Disconnected = 2,
        NotResponding = 3
    }
}
