/*
 * Holds per-asset editable details keyed by an asset id: purchase and warranty dates, location,
 * hardware identity, scanned service banners and twenty custom text fields. The constructor gives
 * a new row State 1, a change time from the database date source, empty custom strings and false
 * cleanup and dmidecode flags. Asset.CreateAssetUnique reads Manufacturer, Serialnumber and
 * VesaManufacturerCode from only the first AssetCustom in an asset's list.
 */
using Ralvorix.Service.Domain.ExtendedDisplay;
using Ralvorix.Service.Utilities.DateSources;

namespace Ralvorix.Service.Domain;

public class AssetCustom
{
    public AssetCustom()
    {
        // A new record starts with State 1, not the int default of 0.
        State = 1;
        // Lastchanged is non-nullable, so it is stamped here from the database date source rather
        // than left as DateTime's default.
        Lastchanged = DateTimeServiceHelper.GetDatabaseDateTime();
        // Custom fields start as empty strings, not null, even though their type allows null.
        Custom1 = string.Empty;
        Custom2 = string.Empty;
        Custom3 = string.Empty;
        Custom4 = string.Empty;
        Custom5 = string.Empty;
        Custom6 = string.Empty;
        Custom7 = string.Empty;
        Custom8 = string.Empty;
        Custom9 = string.Empty;
        Custom10 = string.Empty;
        Custom11 = string.Empty;
        Custom12 = string.Empty;
        Custom13 = string.Empty;
        Custom14 = string.Empty;
        Custom15 = string.Empty;
        Custom16 = string.Empty;
        Custom17 = string.Empty;
        Custom18 = string.Empty;
        Custom19 = string.Empty;
        Custom20 = string.Empty;
        // PreventCleanup is nullable but starts as an explicit false, so a new record holds a
        // value rather than null.
        PreventCleanup = false;
        DmidecodeError = false;
    }



        public int Id { get; set; }

        public int AssetID { get; set; }

        public int State { get; set; }

        public DateTime? PurchaseDate { get; set; }

        public DateTime? Warrantydate { get; set; }

        public DateTime? LastPatched { get; set; }

        public DateTime? LastFullbackup { get; set; }

        public DateTime? LastFullimage { get; set; }

        public string? OrderNumber { get; set; }

        public string? Comments { get; set; }

        public string? Location { get; set; }

        public bool? LocationLock { get; set; }

        public string? Building { get; set; }

        public string? Department { get; set; }

        public string? Branchoffice { get; set; }

        public string? BarCode { get; set; }

        /// <summary>
        /// This is the fallback VESA code for monitors when VesaManufacturerCode does not qualify.
        /// For example, VesaManufacturerCode "" and Manufacturer "DEL" with serial "123" give
        /// "M-DEL-123".
        /// </summary>
        public string? Manufacturer { get; set; }

        public bool? ManufacturerLock { get; set; }

        public string? Contact { get; set; }

        public bool? ContactLock { get; set; }

        public string? Model { get; set; }

        public bool? ModelLock { get; set; }

        public string? HttpTitle { get; set; }

        public string? HttpServer { get; set; }

        public string? HttpsServer { get; set; }

        public string? SnmpOid { get; set; }

        public string? SmtPheader { get; set; }

        public string? FtPheader { get; set; }

        public DateTime Lastchanged { get; set; }

        /// <summary>
        /// For monitors the serial is appended to the VESA code as M-{code}-{serial}. For other
        /// types with a MAC, it yields mac-serial when the new non-Windows merging toggle is on.
        /// </summary>
        public string? Serialnumber { get; set; }

        public bool? SerialnumberLock { get; set; }

        public string? SerialNumberScanned { get; set; }

        public decimal? Printedpages { get; set; }

        public string? Printerstatus { get; set; }

        public string? Custom1 { get; set; }

        public string? Custom2 { get; set; }

        public string? Custom3 { get; set; }

        public string? Custom4 { get; set; }

        public string? Custom5 { get; set; }

        public string? Custom6 { get; set; }

        public string? Custom7 { get; set; }

        public string? Custom8 { get; set; }

        public string? Custom9 { get; set; }

        public string? Custom10 { get; set; }

        public string? Custom11 { get; set; }

        public string? Custom12 { get; set; }

        public string? Custom13 { get; set; }

        public string? Custom14 { get; set; }

        public string? Custom15 { get; set; }

        public string? Custom16 { get; set; }

        public string? Custom17 { get; set; }

        public string? Custom18 { get; set; }

        public string? Custom19 { get; set; }

        public string? Custom20 { get; set; }

        public string? DnsName { get; set; }

        public string? SshServer { get; set; }

        public bool? PurchaseDateLock { get; set; }

        public bool? WarrantyDateLock { get; set; }

        public string? SystemSku { get; set; }

        public bool? PreventCleanup { get; set; }

        public bool? LockSystemSku { get; set; }

        public bool DmidecodeError { get; set; }

        public bool? CouldScanNtLogEvent { get; set; }

        public int? ExtendedDisplayUniId { get; set; }

        public bool? IsNetworkNode { get; set; }
        
        public string? FirmwareVersion { get; set; }

        /// <summary>
        /// This takes precedence over Manufacturer as a monitor's VESA code. It only counts when it
        /// is exactly 3 characters and contains no '-'.
        /// </summary>
        public string? VesaManufacturerCode { get; set; }

        public virtual ExtendedDisplayUni? ExtendedDisplayUni { get; set; }
}
