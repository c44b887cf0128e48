/*
 * Holds one filter condition of an EventAlertDefinition as a compared value plus two integer
 * codes, Compare and TheOperator, whose meanings this class does not define.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    using System.Diagnostics;

    public class EventAlertFilter
    {
        /// <summary>
        /// Both integer fields default to 0 and accept any int, so an unset filter cannot be told
        /// apart from one explicitly set to 0.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int compare;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string compareValue;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int theOperator;

        public int Compare
        {
            get
            {
                return this.compare;
            }
            set
            {
                this.compare = value;
            }
        }

        public string Comparevalue
        {
            get
            {
                return this.compareValue;
            }
            set
            {
                this.compareValue = value;
            }
        }

        public int TheOperator
        {
            get
            {
                return this.theOperator;
            }
            set
            {
                this.theOperator = value;
            }
        }
    }
}
