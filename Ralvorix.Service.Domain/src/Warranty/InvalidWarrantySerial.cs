/*
 * Holds one rejected serial number with its message and the time it was added, as a plain row with
 * a numeric key and no logic.
 */
using System;

namespace Ralvorix.Service.Domain.Warranty
{
    public class InvalidWarrantySerial
    {
        public InvalidWarrantySerial()
        {
        }

        public int InvalidWarrantySerialId { get; set; }
        public string Serialnumber { get; set; }
        public DateTime Added { get; set; }
        public string Message { get; set; }
    }
}
