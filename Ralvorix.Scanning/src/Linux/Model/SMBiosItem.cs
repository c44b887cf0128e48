namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// The domain's SMBIOS item (its fields keyed by name) under the name SMBiosItemCreator uses.
    /// </summary>
    public class SMBiosItem : Ralvorix.Service.Domain.Linux.SMBiosItem
    {
    }
}
