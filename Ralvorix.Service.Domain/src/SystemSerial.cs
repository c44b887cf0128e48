/*
 * Plain record with a decimal SerialId, Product, Regkey and Value strings, and Enabled and
 * Variations flags, with no logic.
 */
namespace Ralvorix.Service.Domain
{
    public class SystemSerial
    {
        public string Product { get; set; }

        public string Regkey { get; set; }

        public bool Enabled { get; set; }

        public decimal SerialId { get; set; }

        public string Value { get; set; }

        public bool Variations { get; set; }
    }
}
