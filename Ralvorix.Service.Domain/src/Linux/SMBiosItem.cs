using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Linux
{
    /// <summary>
    /// One block of BIOS output: its fields keyed by label.
    /// </summary>
    public class SMBiosItem : Dictionary<string, SMBiosField>
    {
    }

    /// <summary>
    /// Used to create a SMBiosItem of the different types, depends on actual creator functions in the derived types like <see cref="SMBiosBios"/>
    /// See each Creator function for the corresponding <see cref="SMBiosItemCreator"/>-delegate that is fed to the <see cref="Ralvorix.Service.Utilities.Linux.SMBIOSParserLinux"/>
    /// </summary>
    public delegate SMBiosItem SMBiosItemCreator();
}
