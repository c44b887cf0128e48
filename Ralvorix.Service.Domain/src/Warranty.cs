/*
 * Defines a mutable warranty record for one asset: ids, last lookup attempt and success times,
 * purchase country, ship date, a force-update flag and an error text. Each value sits in a private
 * field behind a get/set property with no checks.
 */
using System;

namespace Ralvorix.Service.Domain
{
    public class Warranty
    {
        private int m_id;
        private int m_assetId;
        /// <summary>
        /// Non-nullable, so a new instance reports DateTime.MinValue here rather than null.
        /// </summary>
        private DateTime m_lastWarrantyTry;
        /// <summary>
        /// Nullable, unlike m_lastWarrantyTry, so it can hold no value at all.
        /// </summary>
        private DateTime? m_lastWarrantySuccess;
        private string m_purchaseCountry;
        private DateTime? m_shipDate;
        private bool m_forceUpdate;
        private string _error;

        /// <summary>
        /// Leaves both ids at 0, ForceUpdate false, and the strings and nullable dates null.
        /// </summary>
        public Warranty()
        {
        }

        public int Id
        {
            get { return this.m_id; }
            set { this.m_id = value; }
        }

        public int AssetId
        {
            get { return this.m_assetId; }
            set { this.m_assetId = value; }
        }

        public DateTime LastWarrantyTry
        {
            get { return this.m_lastWarrantyTry; }
            set { this.m_lastWarrantyTry = value; }
        }

        public DateTime? LastWarrantySuccess
        {
            get { return this.m_lastWarrantySuccess; }
            set { this.m_lastWarrantySuccess = value; }
        }

        public string PurchaseCountry
        {
            get { return this.m_purchaseCountry; }
            set { this.m_purchaseCountry = value; }
        }

        public DateTime? ShipDate
        {
            get { return this.m_shipDate; }
            set { this.m_shipDate = value; }
        }

        public bool ForceUpdate
        {
            get { return this.m_forceUpdate; }
            set { this.m_forceUpdate = value; }
        }
        
        public string Error
        {
            get { return this._error; }
            set { this._error = value; }
        }
    }
}
