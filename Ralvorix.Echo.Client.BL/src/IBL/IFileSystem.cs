/*
 * Turns scan text into the compressed bytes that are sent, and compressed bytes back into raw
 * bytes.
 */
namespace Ralvorix.Echo.Client.IBL
{
    public interface IFileSystem
    {
        byte[] Zip(string text);

        byte[] UnZip(byte[] zipped);
    }
}
