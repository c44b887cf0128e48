/*
 * Holds an operating system summary as nine string properties, filled one by one after the
 * parameterless constructor. No property depends on another and none is parsed, so the object is a
 * plain carrier whose values stay exactly as they were set.
 */
namespace Ralvorix.Service.Domain.Mac
{
    public class ScanningMacOsInfo
    {
        private string _systemVersion;
        private string _kernelVersion;
        private string _bootVolume;
        private string _bootMode;
        private string _computerName;
        private string _userName;
        /// <summary>
        /// UpTime is kept as text, so turning it into a duration or sorting by it requires parsing
        /// by the reader.
        /// </summary>
        private string _upTime;
        private string _secureVirtualMemory;
        /// <summary>
        /// SixtyFourBitKernelAndExts and SecureVirtualMemory are strings rather than bool, which
        /// leaves null available for a value that was never set.
        /// </summary>
        private string _sixtyFourBitKernelAndExts;

        public ScanningMacOsInfo()
        {
        }

        public string SystemVersion
        {
            get { return _systemVersion; }
            set { _systemVersion = value; }
        }
        public string KernelVersion
        {
            get { return _kernelVersion; }
            set { _kernelVersion = value; }
        }
        public string BootVolume
        {
            get { return _bootVolume; }
            set { _bootVolume = value; }
        }
        public string BootMode
        {
            get { return _bootMode; }
            set { _bootMode = value; }
        }
        public string ComputerName
        {
            get { return _computerName; }
            set { _computerName = value; }
        }
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string UpTime
        {
            get { return _upTime; }
            set { _upTime = value; }
        }
        public string SecureVirtualMemory
        {
            get { return _secureVirtualMemory; }
            set { _secureVirtualMemory = value; }
        }
        public string SixtyFourBitKernelAndExts
        {
            get { return _sixtyFourBitKernelAndExts; }
            set { _sixtyFourBitKernelAndExts = value; }
        }
    }
}
