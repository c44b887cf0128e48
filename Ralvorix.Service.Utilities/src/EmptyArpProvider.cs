using Ralvorix.VCenterScanning.Interfaces;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities;

/// <summary>
/// An ARP provider that supplies no ARP information.
/// </summary>
public class EmptyArpProvider : IArpProvider
{
    /// <summary>
    /// Returns an empty dictionary
    /// </summary>
    public IDictionary<string, string> GetIpInfo()
    {
        return new Dictionary<string, string>( 0 );
    }
}
