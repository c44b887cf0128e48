/*
 * Requires value equality and updating from another SystemInitialNetworkInterface.
 */
using System.Runtime.CompilerServices;

namespace Ralvorix.Service.Domain
{
    public interface ISystemInitialNetworkInterface
    {
        bool Equals(object obj);
        void UpdateSystemInitialNetworkInterface(SystemInitialNetworkInterface newInterface);
    }
}
