/*
 * Describes one network adapter of an SccmAsset; SccmAsset reads its IpAddress and MacAddress when
 * it picks addresses and checks validity.
 */
using System;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Sccm;

public class SccmNetworkAdapter: IEntity
{
    public SccmNetworkAdapter()
    {
            
    }

    [JsonIgnore]
    public int Id { get; set; }

    [JsonIgnore]
    public int SccmAssetId { get; set; }

    public string IpAddress { get; set; }
        
    public string MacAddress { get; set; }
        
    public string IpSubnet { get; set; }

    public string ServiceName { get; set; }

    public int Index { get; set; }

    [JsonIgnore]
    public SccmAsset SccmAsset { get; set; }

    [JsonIgnore] 
    public bool HasIpAddress => !string.IsNullOrEmpty(IpAddress);
        
    [JsonIgnore]
    public bool HasMacAddress => !string.IsNullOrEmpty(MacAddress);

    /// <summary>
    /// True only when IP, MAC and subnet are all null or empty; ServiceName and Index are ignored.
    /// </summary>
    [JsonIgnore] 
    public bool IsEmpty => string.IsNullOrEmpty(IpAddress) && string.IsNullOrEmpty(MacAddress) && string.IsNullOrEmpty(IpSubnet);

    public override string ToString()
    {
        return $"IP: {IpAddress} - Mac: {MacAddress}";
    }

    /// <summary>
    /// Copies Id and the data fields but not SccmAssetId or the SccmAsset reference; deepClone
    /// changes nothing because there are no child objects.
    /// </summary>
    public SccmNetworkAdapter Clone(bool deepClone)
    {
        return new SccmNetworkAdapter
        {
            Id = Id,
            MacAddress = MacAddress,
            IpAddress = IpAddress,
            IpSubnet = IpSubnet,
            ServiceName = ServiceName,
            Index = Index
        };
    }

    public bool IsSimilarTo(SccmNetworkAdapter other)
    {
        // Compares IP, MAC, subnet and service name without regard to case and ignores Id and
        // Index; for a null other, each other?. value is null, so the result is true only when all
        // four local fields are null too.
        return string.Equals(IpAddress, other?.IpAddress, StringComparison.InvariantCultureIgnoreCase) && string.Equals(MacAddress, other?.MacAddress, StringComparison.InvariantCultureIgnoreCase) && string.Equals(IpSubnet, other?.IpSubnet, StringComparison.InvariantCultureIgnoreCase) && string.Equals(ServiceName, other?.ServiceName, StringComparison.InvariantCultureIgnoreCase);
    }
}
