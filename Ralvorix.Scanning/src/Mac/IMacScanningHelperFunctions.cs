/*
 * Declares helpers that read Mac system profiler data through a DataSource. They list data types,
 * fetch the items of one type, load ResourceBundle text per data type and language, and detect ARM
 * architecture; the listing and fetch calls take that ARM flag.
 */
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using System.Collections.Generic;
using System.Xml;

namespace Ralvorix.Scanning.Mac
{
    using DataSource = Ralvorix.Service.Utilities.DataSource.DataSource;

    public interface IMacScanningHelperFunctions
    {
        ResourceBundle GetResourceBundle(DataSource source, string datatype, string language);

        List<string> GetDataTypes(DataSource source, bool isArmArchitecture);
        Dictionary<string, string> ResourceBundles { get; }
        /// <summary>
        /// Here sudo defaults to false, while GetSystemProfilerDataType requires it explicitly.
        /// </summary>
        XmlNodeList GetItemsFromDataType(DataSource source, string datatype, bool isArmArchitecture, bool sudo = false);
        string ErrorCheck(string s);
        XmlNodeList GetSystemProfilerDataType(DataSource source, string dataType, ResourceBundle resourcebundle, bool isArmArchitecture, bool sudo);
        bool IsArmArchitecture(DataSource source);

    }

}
