namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Contains information about a MacFirewall application rule
    /// </summary>
    public class ApplicationRule
    {
        #region private members
        /// <summary>
        /// Backing fields have no checks, so any value, including null names or states, is stored
        /// as given.
        /// </summary>
        private int _ApplicationRuleId;
        private int _MacFirewallId;
        private string? _Name;
        private string? _State;
        #endregion

        #region public members
        public ApplicationRule()
        {
        }

        /// <summary>
        /// Plain get and set with no validation; equivalent to auto-properties.
        /// </summary>
        public int ApplicationRuleId
        {
            get { return _ApplicationRuleId; }
            set
            {
                _ApplicationRuleId = value;
            }
        }

        /// <summary>
        /// Firewall this rule belongs to
        /// </summary>
        public virtual int MacFirewallId
        {
            get { return _MacFirewallId; }
            set
            {
                _MacFirewallId = value;
            }
        }

        /// <summary>
        /// Name for this setting
        /// </summary>
        public string? Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
            }
        }

        /// <summary>
        /// Value of this setting
        /// </summary>
        public string? State
        {
            get { return _State; }
            set
            {
                _State = value;
            }
        }
        #endregion
    }
}
