using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Server.Domain.Enum;
using System;

namespace Ralvorix.Echo.Client.BL
{
    /// <summary>
    /// Implementations return null instead of throwing when the communication is not valid, so
    /// callers must check the result for null before sending anything.
    /// </summary>
    public interface ICommunicationFactory
    {
        /// <summary>
        /// Creates the communication.
        /// </summary>
        /// <param name="settings">The configuration settings.</param>
        /// <param name="agentKey">The agent key.</param>
        /// <param name="assetId">The asset Id.</param>
        /// <param name="relayUrl">The relay url.</param>
        /// <param name="operatingSystem">OS</param>
        /// <param name="relayOnly">Whether this instance has to work only with relay</param>
        /// <returns>Communication instance if the communication is valid otherwise null ( please check logs for details )</returns>
        ICommunicationSender CreateCommunication(IConfigSettings settings, Guid agentKey, Guid assetId, string relayUrl, OperatingSystemFamily operatingSystem, bool relayOnly);
    }
}
