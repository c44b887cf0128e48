/*
 * Updater entity: version, hash and file content bytes.
 */
namespace Ralvorix.Echo.Server.Domain.Model
{
    public class Updater : EntityBase
    {
        public string Version { get; set; }

        public string Hash { get; set; }

        public byte[] FileContent { get; set; }
    }
}
