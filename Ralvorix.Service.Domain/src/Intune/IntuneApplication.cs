/*
 * Describes a detected Intune application, and because Platform uses a Microsoft Graph enum marked
 * NotMapped, Entity Framework does not store it.
 */
using Microsoft.Graph;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.Intune;

public class IntuneApplication
{
    public string IntuneId { get; set; }
    public int Id { get; set; }
    public string DisplayName { get; set; }
    public string Version { get; set; }
    [NotMapped]
    public DetectedAppPlatformType? Platform { get; set; }
    public long? SizeInByte { get; set; }
    public int? DeviceCount { get; set; }
}
