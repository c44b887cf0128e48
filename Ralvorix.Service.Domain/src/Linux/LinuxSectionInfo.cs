/*
 * Records, for one LinuxSection, an optional wait-time type plus whether it was scanned and how
 * long that took.
 */
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Linux.Enums;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxSectionInfo
    {
        private readonly LinuxSection _LinuxSection;
        /// <summary>
        /// The section and wait-time type are fixed at construction, and a null wait-time type
        /// means none was given.
        /// </summary>
        private readonly WaitTimeType? _WaitTimeType = null;
        private bool _SectionScanned = false;
        /// <summary>
        /// SectionScanTime starts at 0, and SectionScanned starts false.
        /// </summary>
        private decimal _SectionScanTime = 0;

        public LinuxSectionInfo(LinuxSection linuxSection)
        {
            _LinuxSection = linuxSection;
        }

        /// <summary>
        /// Newtonsoft.Json calls this constructor when deserializing, matching JSON values to the
        /// parameters by name. This is how the two read-only properties, which have no setters, are
        /// restored.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public LinuxSectionInfo(LinuxSection linuxSection, WaitTimeType? waitTimeType) : this(linuxSection)
        {
            _WaitTimeType = waitTimeType;
        }

        public LinuxSection LinuxSection
        {
            get { return _LinuxSection; }
        }

        public WaitTimeType? WaitTimeType
        {
            get { return _WaitTimeType; }
        }

        public bool SectionScanned
        {
            get
            {
                return _SectionScanned;
            }
            set
            {
                _SectionScanned = value;
            }
        }

        public decimal SectionScanTime
        {
            get
            {
                return _SectionScanTime;
            }
            set
            {
                _SectionScanTime = value;
            }
        }
    }
}
