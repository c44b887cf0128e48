/*
 * Holds the decoded licence fields as read-only values that are set once by the constructor and
 * exposed through getters.
 */
using System;

namespace Ralvorix.Service.Utilities.License.LicenseFactories
{
    /// <summary>
    /// Immutable snapshot of decoded licence data passed to RalvorixLicense.
    /// </summary>
    public class LicenseInformation
    {
        private readonly DateTime _date;
        private readonly LicenseType _type;
        private readonly string _orderReference;
        private readonly string _orderedByEmail;
        /// <summary>
        /// No range is enforced, and negative values are possible: RalvorixLicenseFactory passes -2
        /// when it builds its fallback licence.
        /// </summary>
        private readonly int _allowedAssets;
        private readonly bool _authorised;
        private readonly bool _validated;

        /// <summary>
        /// Arguments are stored as given without checks, so null strings and any date or count are
        /// accepted.
        /// </summary>
        public LicenseInformation(
            DateTime date,
            LicenseType type,
            string orderReference,
            string orderedByEmail,
            int allowedAssets,
            bool authorised,
            bool validated)
        {
            _date = date;

            _type = type;
            _orderReference = orderReference;
            _orderedByEmail = orderedByEmail;

            _allowedAssets = allowedAssets;

            _authorised = authorised;

            _validated = validated;
        }

        public DateTime Date => _date;

        public LicenseType Type => _type;

        public string OrderReference => _orderReference;

        public string OrderedByEmail => _orderedByEmail;

        public int AllowedAssets => _allowedAssets;

        public bool Authorised => _authorised;

        public bool Validated => _validated;
    }
}
