/*
 * Groups the access entries of one share. ToXml wraps each PermissionInfo in its own PERMISSIONS
 * element and returns an empty string when the list is empty.
 */
using System.Collections.Generic;
using System.Text;
using Ralvorix.Service.Domain;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class SharePermissionInfo : IScanResult
    {
        public string ToXml()
        {
            var sb = new StringBuilder();

            foreach (var pi in this.Permissions)
            {
                sb.AppendLine("<PERMISSIONS>");
                // Append is used instead of AppendLine because the output of PermissionInfo
                // already ends with a newline.
                sb.Append(pi.ToXml());
                sb.AppendLine("</PERMISSIONS>");
            }

            return sb.ToString();
        }

        public List<PermissionInfo> Permissions { get; set; } = new List<PermissionInfo>();
    }
}
