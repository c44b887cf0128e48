/*
 * A chain of MAC address strings that declares nothing beyond IChain<string>.
 */
using Ralvorix.Service.Utilities.Collections.Chains;

namespace Ralvorix.Service.Utilities.MacAddresses
{
    public interface IMacAddressCollection : IChain<string>
    {
    }
}
