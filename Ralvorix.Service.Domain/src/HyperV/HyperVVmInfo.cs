/*
 * Holds descriptive values for one Hyper-V virtual machine as mutable properties with no checks or
 * derived values.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.HyperV
{
    public class HyperVVmInfo
    {
        #region Properties
        
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string systemName;
        public string SystemName
        {
            get { return systemName; }
            set { systemName = value; }
        }

        private string ipAddress;
        public string IPAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }
        
        private bool isRunning = false;
        public bool IsRunning
        {
            get { return isRunning; }
            set { isRunning = value; }
        }
        
        /// <summary>
        /// Memory is kept as text, unlike the int? Memory on HyperVGuest, so any parsing is left to
        /// the reader.
        /// </summary>
        private string totalMemory;
        public string TotalMemory
        {
            get { return totalMemory; }
            set { totalMemory = value; }
        }
        
        private string macAddress;
        public string MacAddress
        {
            get { return macAddress; }
            set { macAddress = value; }
        }
        #endregion

        /// <summary>
        /// A public field, not a property, and not kept in step with MacAddress. It starts as an
        /// empty list, so Add works at once.
        /// </summary>
        public List<string> MacAddresses = new List<string>();
        
        /// <summary>
        /// A plain int starting at 0, unlike the nullable states on HyperVGuest. IsRunning is
        /// stored separately and is not derived from it.
        /// </summary>
        private int enabledstate;
        public int Enabledstate
        {
            get { return enabledstate; }
            set { enabledstate = value; }
        }
        
        private int healthstate;
        public int Healthstate
        {
            get { return healthstate; }
            set { healthstate = value; }
        }
    }
}
