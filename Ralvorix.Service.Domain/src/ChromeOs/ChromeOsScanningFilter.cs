/*
 * Holds one filter string and its ChromeOsFilterType for a scanning target, using explicit backing
 * fields. Clone gives callers an independent copy of the filter.
 */
using System;
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain.ChromeOs
{
    public class ChromeOsScanningFilter
    {
        public ChromeOsScanningFilter()
        {
        }

        private int mId;
        public int Id
        {
            get { return mId; }
            set { mId = value; }
        }

        private int mScanningTargetId;
        public int ScanningTargetId
        {
            get { return mScanningTargetId; }
            set { mScanningTargetId = value; }
        }

        private string mFilter;

        public string Filter
        {
            get { return mFilter; }
            set { mFilter = value; }
        }

        private ChromeOsFilterType mType;

        public ChromeOsFilterType Type
        {
            get { return mType; }
            set { mType = value; }
        }

        /// <summary>
        /// Copies every member, Id included, so the copy keeps the same identity and
        /// ScanningTargetId. The Filter string is shared, which cannot leak changes because strings
        /// are immutable.
        /// </summary>
        public ChromeOsScanningFilter Clone()
        {
            return new ChromeOsScanningFilter
            {
                Id = this.Id,
                ScanningTargetId = this.ScanningTargetId,
                Filter = this.Filter,
                Type = this.Type
            };
        }
    }
}
