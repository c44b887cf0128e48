/*
 * Holds a service rule with its id, an associated MacFirewallId, a name and a state, each stored
 * in a private field with no checks.
 */
namespace Ralvorix.Service.Domain
{
    public class ServiceRule
    {
        private int _serviceRuleId;
        private int _macFirewallId;
        private string _name;
        private string _state;

        public ServiceRule()
        {

        }

        public int ServiceRuleId
        {
            get { return _serviceRuleId; }
            set { _serviceRuleId = value; }
        }

        /// <summary>
        /// The only virtual member, so a subclass can override this property and none of the
        /// others.
        /// </summary>
        public virtual int MacFirewallId
        {
            get { return _macFirewallId; }
            set { _macFirewallId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string State
        {
            get { return _state; }
            set { _state = value; }
        }
    }
}
