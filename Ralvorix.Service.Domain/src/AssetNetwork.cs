/*
 * Holds the settings of one network adapter configuration of an asset, linked by AssetID. Text
 * settings start as empty strings, so they read as empty rather than null until assigned. Flags
 * and metrics are nullable, so a value that was never filled in stays null.
 */
using System;

namespace Ralvorix.Service.Domain;

public class AssetNetwork
{
    public int Id { get; set; }
    public int AssetID { get; set; }
    public string Databasepath { get; set; } = string.Empty;
    public string DefaultIPGateway { get; set; } = string.Empty;
    public string Description { get; set; } = string.Empty;
    public bool? DHCPenabled { get; set; }
    public string DHCPserver { get; set; } = string.Empty;
    public bool? DNSEnabledForWinsResolution { get; set; }
    public string DNSDomain { get; set; } = string.Empty;
    public string DNSDomainSuffixSearchOrder { get; set; } = string.Empty;
    public string DNSHostname { get; set; } = string.Empty;
    public string DNSServerSearchOrder { get; set; } = string.Empty;
    public bool? DomainDNSRegistrationEnabled { get; set; }
    public bool? FullDNSRegistrationEnabled { get; set; }
    public string GatewayCostMetric { get; set; } = string.Empty;
    public string IPAddress { get; set; } = string.Empty;
    public int? IPConnectionMetric { get; set; }
    public bool? IPEnabled { get; set; }
    public bool? IPFiltersecurityEnabled { get; set; }
    public string IPSecPermitIPProtocols { get; set; } = string.Empty;
    public string IPSecPermitTCPPorts { get; set; } = string.Empty;
    public bool? IPPortSecurityEnabled { get; set; }
    public string IPSubnet { get; set; } = string.Empty;
    public string MACaddress { get; set; } = string.Empty;
    public string ServiceName { get; set; } = string.Empty;
    public int? TcpipNetbiosOptions { get; set; }
    public bool? WINSEnableLMHostsLookup { get; set; }
    public string WINSPrimaryserver { get; set; } = string.Empty;
    public string WINSScopeID { get; set; } = string.Empty;
    public string WINSSecondaryserver { get; set; } = string.Empty;
    /// <summary>
    /// Index is nullable but starts at 0, so a new record reads 0 rather than null until it is set.
    /// </summary>
    public int? Index { get; set; } = 0;
    /// <summary>
    /// Has no initializer, so a new record holds DateTime.MinValue until assigned.
    /// </summary>
    public DateTime Lastchanged { get; set; }
}
