/*
 * Holds one installed software entry: name, publisher, version, install date and install location.
 */
using System;

namespace Ralvorix.Service.Domain.MsStore;

public class MsStoreScanResult
{
    public string SoftwareName { get; set; }

    public string SoftwarePublisher { get; set; }

    public string SoftwareVersion { get; set; }

    public DateTime InstallDate { get; set; }

    public string InstallLocation { get; set; }
}
