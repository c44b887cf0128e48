/*
 * Represents a named printer software entry that owns a list of path and version details. The list
 * starts empty, and the name and both detail values are plain strings that read as null until set.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Mac
{
    public class MacPrinterSoftware
    {
        private string _name;
        /// <summary>
        /// Because this is a public field, callers add details directly and can also swap out the
        /// whole list, including for null.
        /// </summary>
        public List<MacPrinterSwDetail> Details = new List<MacPrinterSwDetail>();
        public MacPrinterSoftware() { }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }

    public class MacPrinterSwDetail
    {
        private string _infoPath;
        private string _infoVersion;
        public MacPrinterSwDetail() { }
        public string InfoPath
        {
            get
            {
                return _infoPath;
            }
            set
            {
                _infoPath = value;
            }
        }
        public string InfoVersion
        {
            get
            {
                return _infoVersion;
            }
            set
            {
                _infoVersion = value;
            }
        }
    }
}
