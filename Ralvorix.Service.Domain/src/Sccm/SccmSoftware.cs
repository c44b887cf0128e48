/*
 * Describes one software entry installed on an SccmAsset, with its name, publisher, version,
 * install date and bitness.
 */
using System;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Sccm;

public class SccmSoftware : IEntity
{
    public SccmSoftware()
    {

    }

    [JsonIgnore]
    public int Id { get; set; }

    [JsonIgnore]
    public int SccmAssetId { get; set; }

    public string DisplayName { get; set; }

    public DateTime? InstallDate { get; set; }

    public string Publisher { get; set; }

    public string Version { get; set; }
            
    public bool Is64Bit { get; set; }

    [JsonIgnore]
    public SccmAsset SccmAsset { get; set; }
        
    public override string ToString()
    {
        // Null parts become empty text; for example, DisplayName "Tool", a null Version and
        // Publisher "X" give "Tool - Version:  - Publisher: X.".
        return DisplayName + @" - Version: " + Version + @" - Publisher: " + Publisher + @".";
    }

    public SccmSoftware Clone(bool deepClone)
    {
        // Copies Id and the data fields but not SccmAssetId or the SccmAsset reference.
        return new SccmSoftware
        {
            Id = Id,
            DisplayName = DisplayName,
            InstallDate = InstallDate,
            Publisher = Publisher,
            Version = Version,
            Is64Bit = Is64Bit
        };
    }

    public bool IsSimilarTo(SccmSoftware other)
    {
        // Compares only name, publisher and version without regard to case, so two entries that
        // differ only in Is64Bit or InstallDate count as similar.
        return string.Equals(DisplayName, other?.DisplayName, StringComparison.InvariantCultureIgnoreCase) && string.Equals(Publisher, other?.Publisher, StringComparison.InvariantCultureIgnoreCase) && string.Equals(Version, other?.Version, StringComparison.InvariantCultureIgnoreCase);
    }
}
