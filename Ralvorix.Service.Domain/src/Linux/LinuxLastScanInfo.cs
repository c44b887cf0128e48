/*
 * Holds a WaitTimeType and a total scan time as a decimal. Both fields start at their defaults,
 * the enum's zero value and 0, and no unit for the total is fixed here.
 */
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxLastScanInfo
    {
        public LinuxLastScanInfo()
        {
        }
        public WaitTimeType WaitTimeType
        {
            get { return this.waitTimeType; }
            set { this.waitTimeType = value; }
        }

        public decimal ScanTimeTotal
        {
            get { return this.scanTimeTotal; }
            set { this.scanTimeTotal = value; }
        }
        private WaitTimeType waitTimeType;
        private decimal scanTimeTotal;
    }
}
