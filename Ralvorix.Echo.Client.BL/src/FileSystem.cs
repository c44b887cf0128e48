using System.Text;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Service.Utilities.Unopinionated;
using Ralvorix.Service.Utilities.Zipping;

namespace Ralvorix.Echo.Client.BL
{
    /// <summary>
    /// The agent's zip format: GZip followed by the uncompressed length as four bytes, as
    /// ZippingUtils.Zip writes it and CommonFunctions.UnZip reads it.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        public byte[] Zip(string text)
        {
            return ZippingUtils.Zip(Encoding.UTF8.GetBytes(text));
        }

        public byte[] UnZip(byte[] zipped)
        {
            return CommonFunctions.UnZip(zipped);
        }
    }
}
