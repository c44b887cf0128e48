/*
 * Abstract client installer entity with version, file bytes and OS family, plus a type that pairs
 * a client with an updater.
 */
using System.Runtime.Serialization;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    /// <summary>
    /// KnownType lets data-contract serialization handle the three subclasses wherever a Client is
    /// declared.
    /// </summary>
    [KnownType(typeof(WindowsClient))]
    [KnownType(typeof(LinuxClient))]
    [KnownType(typeof(MacClient))]
    public abstract class Client : EntityBase
    {
        public string Version { get; set; }

        public byte[] ClientFile { get; set; }

        public OperatingSystemFamily ClientType { get; set; }
    }

    public class ClientFiles
    {
        public Client Client { get; set; }

        public Updater Updater { get; set; }
    }
}
