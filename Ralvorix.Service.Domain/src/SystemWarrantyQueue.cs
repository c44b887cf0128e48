/*
 * Defines a mutable record of an asset id, a timestamp and a cloud id, each kept in a private
 * field behind a plain get/set property.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class SystemWarrantyQueue : ICloud
    {
        private int m_assetId;
        private DateTime m_timeStamp;
        private string m_cloudId;

        /// <summary>
        /// Leaves AssetId at 0, TimeStamp at DateTime.MinValue and CloudId null until the setters
        /// run.
        /// </summary>
        public SystemWarrantyQueue()
        {

        }

        public int AssetId
        {
            get { return this.m_assetId; }
            set { this.m_assetId = value; }
        }

        public DateTime TimeStamp
        {
            get { return this.m_timeStamp; }
            set { this.m_timeStamp = value; }
        }

        public string CloudId
        {
            get { return this.m_cloudId; }
            set { this.m_cloudId = value; }
        }
    }
}
