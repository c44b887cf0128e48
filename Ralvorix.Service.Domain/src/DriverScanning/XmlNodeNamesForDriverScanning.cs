/*
 * Uppercase XML element names for driver data; XML names are case-sensitive, so each string must
 * match the markup exactly.
 */
namespace Ralvorix.Service.Domain.DriverScanning
{
    public static class XmlNodeNamesForDriverScanning
    {
        public const string SystemDriver = "SYSTEMDRIVER";
        public const string PnpSignedDriver = "PNPSIGNEDDRIVER";
        public const string PrinterDriver = "PRINTERDRIVER";
        public const string PrinterDriverDevice = "PRINTERDRIVERDEVICE";
        public const string SystemDriverPnpEntity = "SYSTEMDRIVERPNPENTITY";
    }
}
