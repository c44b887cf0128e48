/*
 * Recognition result for one MAC address. It pairs display names with optional numeric ids and
 * holds CPE strings for hardware, firmware and operating system.
 */
using Ralvorix.Service.Utilities.BaseClasses;
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Recognition
{
    /// <summary>
    /// Represents data returned when recognizing assets, used initially in for the detail view of the manual recognition.
    /// </summary>
    public interface IRecognitionData
    {
        string MacAddress { get; set; }

        DateTime RecognitionDate { get; set; }

        /// <summary>
        /// Nullable, so a result may carry no rank.
        /// </summary>
        int? Rank { get; set; }

        string RecogType { get; set; }

        string MacVendor { get; set; }

        string Model { get; set; }

        string OsName { get; set; }

        string OsBuild { get; set; }

        string OsVersion { get; set; }

        string Brand { get; set; }

        AssetTypes Type { get; set; }

        string TypeName { get; set; }

        string TypeGroupName { get; set; }

        string Serial { get; set; }

        /// <summary>
        /// Each nullable id pairs with a name string above, such as TypeId with TypeName.
        /// </summary>
        long? TypeId { get; set; }

        long? BrandId { get; set; }

        long? ModelId { get; set; }

        long? OsId { get; set; }

        /// <summary>
        /// CPE identifier strings for the hardware, firmware and operating system respectively.
        /// </summary>
        string HwCpe { get; set; }

        string FwCpe { get; set; }

        string OsCpe { get; set; }

        string SpecificType { get; set; }

        string SpecificTypeName { get; set; }

        List<OperationMode> OperationModes { get; set; }
    }
}
