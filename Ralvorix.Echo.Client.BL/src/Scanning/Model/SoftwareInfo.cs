using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    /// <summary>
    /// One installed program, written as nine sibling elements in a fixed order.
    /// </summary>
    public class SoftwareInfo : IScanResult
    {
        public string SoftwareName { get; set; }
        public string SoftwarePublisher { get; set; }
        public string InstallDate { get; set; }
        public string InstallLocation { get; set; }
        public string Version { get; set; }
        public bool IsWindowsInstaller { get; set; }
        public bool IsMsStore { get; set; }
        public bool IsCurrentUser { get; set; }

        /// <summary>
        /// Used to support passing installers that have an associated UninstallString (coming from Lastwatch Software Recognition)
        /// but there is no registration data present and the InstallLocation is missing or invalid. 
        /// This is typically the case for a portable version of an application (a zipped folder with the app + uninstaller.bat), installed by just copying that zip to your computer. 
        /// Before this, these apps were not detected.
        /// But once the zip is extracted, running the uninstaller.bat will remove the actual yellow entry from this list.
        /// </summary>
        public bool IsOrphaned { get; set; }

        public string ToXml()
        {
            var sb = new StringBuilder();

            sb.AppendLine("<softwareName value=\"" + SoftwareName.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<softwarePublisher value=\"" + SoftwarePublisher.PrepareXmlValue() + "\"/>");
            // Only the install date and location are null-guarded, because these are often absent.
            // The other string fields are passed straight to PrepareXmlValue.
            sb.AppendLine("<InstallDate value=\"" + (InstallDate ?? "").PrepareXmlValue() + "\"/>");
            sb.AppendLine("<InstallLocation value=\"" + (InstallLocation ?? "").PrepareXmlValue() + "\"/>");
            sb.AppendLine("<softwareVersion value=\"" + Version.PrepareXmlValue() + "\"/>");
            // The four flags are converted by ToXmlString and then escaped. The Windows Installer
            // flag is written under the element name msi.
            sb.AppendLine("<msi value=\"" + IsWindowsInstaller.ToXmlString().PrepareXmlValue() + "\"/>");
            sb.AppendLine("<MsStore value=\"" + IsMsStore.ToXmlString().PrepareXmlValue() + "\"/>");
            sb.AppendLine("<CurrentUser value=\"" + IsCurrentUser.ToXmlString().PrepareXmlValue() + "\"/>");
            sb.AppendLine("<IsOrphaned value=\"" + IsOrphaned.ToXmlString().PrepareXmlValue() + "\"/>");

            return sb.ToString();
        }
    }
}
