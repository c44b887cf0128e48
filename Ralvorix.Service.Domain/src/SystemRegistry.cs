/*
 * Plain record of an integer RegId, root key, path and value strings, and an Enabled flag, with no
 * logic.
 */
namespace Ralvorix.Service.Domain
{
    public class SystemRegistry
    {
        public int RegId { get; set; }

        public string Rootkey { get; set; }

        public string RegPath { get; set; }

        public string Regvalue { get; set; }

        public bool Enabled { get; set; }
    }
}
