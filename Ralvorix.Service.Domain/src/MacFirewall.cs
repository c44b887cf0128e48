/*
 * Holds a firewall record tied to an Asset. It has three string settings, lists of application and
 * service rules, an integer key, and both an AssetId and an Asset reference that link it to its
 * owner.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain
{
    public class MacFirewall
    {
        /// <summary>
        /// MacFirewallId and AssetId default to 0 until set. The AssetId and Asset setters write
        /// separate fields, so changing one never updates the other, and callers must keep the two
        /// consistent.
        /// </summary>
        private int _macFirewallId;
        private int _assetId;
        private Asset _asset;

        private string _globalState;
        private string _loggingEnabled;
        private string _stealthEnabled;
        /// <summary>
        /// Both rule lists start empty so rules can be added at once. The setters accept any list,
        /// including null, which replaces the initial one.
        /// </summary>
        private List<ApplicationRule> _applicationRules = new List<ApplicationRule>();
        private List<ServiceRule> _serviceRules = new List<ServiceRule>();


        public MacFirewall()
        {
        }

        public int MacFirewallId
        {
            get { return _macFirewallId; }
            set { _macFirewallId = value; }
        }
        public int AssetId
        {
            get { return _assetId; }
            set { _assetId = value; }
        }
        /// <summary>
        /// Asset is virtual, so a derived type can override how it is read or set.
        /// </summary>
        public virtual Asset Asset
        {
            get { return _asset; }
            set { _asset = value; }
        }

        public string GlobalState
        {
            get { return _globalState; }
            set { _globalState = value; }
        }
        public string LoggingEnabled
        {
            get { return _loggingEnabled; }
            set { _loggingEnabled = value; }
        }
        public string StealthEnabled
        {
            get { return _stealthEnabled; }
            set { _stealthEnabled = value; }
        }

        public List<ApplicationRule> ApplicationRules
        {
            get { return _applicationRules; }
            set { _applicationRules = value; }
        }

        public List<ServiceRule> ServiceRules
        {
            get { return _serviceRules; }
            set { _serviceRules = value; }
        }
    }
}
